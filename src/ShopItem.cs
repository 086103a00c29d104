/*
 * An asset that pairs a store product's id with its product type.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopItem : ScriptableObject
{
    public string id;
    public ProductType type;
}
