/*
 * A ScriptableObject asset, created from the editor's Create menu, grouping required condition
 * objects, a description and a reaction object.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Condition Collection", menuName = "Condition Collection")]
public class ConditionCollection : ScriptableObject
{
    /// <summary>
    /// Starts as an empty array rather than null, so reading Length needs no null check.
    /// </summary>
    public GameObject[] requiredConditions = new GameObject[0];
    public string description;
    public GameObject reactionCollection;

    public bool CheckAndReact()
    {
        for (int i = 0; i < requiredConditions.Length; i++)
        {
            if (requiredConditions != null) return false;
        }
        if (reactionCollection) return false;
        return true;
    }
}
