/*
 * Holds the two text fields a shop panel shows: item type and price.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopTemplate : MonoBehaviour
{
    public TMP_Text itemname;
    public TMP_Text itemcoins;
}
