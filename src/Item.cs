/*
 * Holds the data for one entry: name, icon, price, seed growth time, stack Amount, the stack
 * increment used by AddItem, and market Stocked count.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Item", menuName = "Inventory/Item")]
public class Item : ScriptableObject
{
    public string Name;
    public Sprite Icon;
    public int cost;
    public float GrowthTime;
    public int Amount = 1;
    public byte FertiliserBonus = 1;
    public byte Stocked = 10;
}
