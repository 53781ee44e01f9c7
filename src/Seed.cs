/*
 * Holds a seed's price, yield, time and level values plus the parts and colours used to build its
 * plant. It keeps the owned count in PlayerPrefs under Weed_ plus the name with spaces removed, so
 * names that differ only in spaces share one count.
 */
using UnityEngine;

public class Seed : MonoBehaviour
{
    public int id;
    public string wName;
    [Multiline]
    public string wDesc;
    public int wPrice;
    public int wYield;
    public int wTime;
    public int wLevel;
    public Color imageColor1;
    public Color imageColor2;

    public float stemHeight = 1f;
    public float leafSize = 1f;
    public int leafCount = 10;
    public Vector2 budDimentions = Vector2.one;

    public GameObject leaf;
    public GameObject bud;
    public GameObject stem;
    public Color weedColor;

    public void AddToInventory()
    {
        // Each change rereads the stored count, so add and remove always act on the saved value.
        PlayerPrefs.SetInt("Weed_" + wName.Replace(" ", string.Empty), Quantity + 1);
    }

    public void RemoveFromInventory()
    {
        PlayerPrefs.SetInt("Weed_" + wName.Replace(" ", string.Empty), Quantity - 1);
    }

    public int Quantity
    {
        get
        {
            return PlayerPrefs.GetInt("Weed_" + wName.Replace(" ", string.Empty), 0);
        }
    }
}
