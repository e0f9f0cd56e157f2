/*
 * Record of one house: purchase flag, ID, address, rooms, beds, size text, price and price label.
 */
using UnityEngine;

public class HouseDescription : MonoBehaviour
{
    public int isBought = 0;
    public int houseID = 0;
    public string adderess = "";
    public int rooms = 0;
    public int beds = 0;
    public string sqrt = "";
    public int price = 0;
    public string priceName = "";
}
