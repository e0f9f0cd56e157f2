/*
 * Record of one clothing item: purchase flag, ID, name and price.
 */
using UnityEngine;

public class ClothesDescription : MonoBehaviour
{
    public int isBought = 0;
    public int clothesID = 0;
    public string clothesName = "";
    public int price = 0;
}
