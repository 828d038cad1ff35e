/*
 * On Awake, sets the stack Amount back to 1 on each listed Item.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResetItems : MonoBehaviour
{
    public List<Item> items;

    void Awake()
    {
        foreach (Item item in items)
        { 
            item.Amount = 1;
        }
    }
}
