using UnityEngine;

public class Inventory : MonoBehaviour
{
    /// <summary>
    /// Changing this resizes both arrays for new instances only. Serialized arrays keep their saved
    /// length.
    /// </summary>
    public const int numItemSlots = 4;              // Number of items in the inventory.
    public GameObject[] itemImages = new GameObject[numItemSlots];  // Image object for each inventory slot.
    public GameObject[] items = new GameObject[numItemSlots];       // Items in each inventory slot.

    /// <summary>
    /// Fills the first empty slot. When all 4 slots are full, the item is dropped with no signal,
    /// and itemImages is never touched.
    /// </summary>
    public void AddItem(GameObject itemToAdd)
    {
        // Add a new item to the inventory.
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == null)
            {
                items[i] = itemToAdd;
                return;
            }
        }
    }

    /// <summary>
    /// Clears only the first matching slot, so a duplicated item stays in its other slots.
    /// </summary>
    public void RemoveItem(GameObject itemToRemove)
    {
        // Remove an item from the inventory.
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == itemToRemove)
            {
                items[i] = null;
                return;
            }
        }
    }
}
