/*
 * Holds a message, colour and delay, and finds the scene object named TextManager to switch on
 * later.
 */
using UnityEngine;
[System.Serializable]
public class EReaction : MonoBehaviour {
    public string message;
    public Color textColor = Color.white;
    public float delay;

    private GameObject textManager;

    protected void SpecificInit()
    {
        textManager = GameObject.Find("TextManager");
    }

    /// <summary>
    /// SpecificInit must run first, or textManager is still unset.
    /// </summary>
    protected void ImmediateReaction()
    {
        textManager.SetActive(true);
    }
}
