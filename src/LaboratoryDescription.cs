/*
 * Record of one laboratory: purchase flag, ID, name, price, price label, output amount, required
 * object and house ID.
 */
using UnityEngine;

public class LaboratoryDescription : MonoBehaviour
{
    public int isBought = 0;
    public int laboratoryID = 0;
    public string laboratoryName = "";
    public int price = 0;
    public string priceName = "";
    public int produceQuantity = 0;
    public string needObjectName = "";
    public int houseID = 0;
}
