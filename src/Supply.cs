/*
 * Holds a supply item's shop data and its improve values for yield, time, water and capacity. It
 * keeps the owned count in PlayerPrefs under Supply_ plus the name with spaces removed.
 */
using UnityEngine;

public class Supply : MonoBehaviour
{
    public int id;
    public string sName;
    [Multiline]
    public string sDesc;
    public Texture sImg;
    public bool sPot;
    public int sPrice;
    public int sLevel;
    public float improveYield;
    public float improveTime;
    public float improveWater;
    public float improveCapacity;
    public Color imageColor1;
    public Color imageColor2;

    public GameObject supplyItem;

    public void AddToInventory()
    {
        PlayerPrefs.SetInt("Supply_" + sName.Replace(" ", string.Empty), Quantity + 1);
    }

    public void RemoveFromInventory()
    {
        PlayerPrefs.SetInt("Supply_" + sName.Replace(" ", string.Empty), Quantity - 1);
    }

    public int Quantity
    {
        get
        {
            return PlayerPrefs.GetInt("Supply_" + sName.Replace(" ", string.Empty), 0);
        }
        set
        {
            // Assigning adds to the stored count instead of replacing it: with 2 stored, Quantity
            // = 3 saves 5.
            PlayerPrefs.SetInt("Supply_" + sName.Replace(" ", string.Empty), Quantity + value);
        }
    }
}
