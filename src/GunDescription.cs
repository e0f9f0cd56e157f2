/*
 * Record of one gun: purchase flag, ID, name, price and bullet count.
 */
using UnityEngine;

public class GunDescription : MonoBehaviour
{
    public int isBought = 0;
    public int gunID = 0;
    public string gunName = "";
    public int price = 0;
    public int bulletsQuantity = 0;
}
