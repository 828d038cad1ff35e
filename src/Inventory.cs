/*
 * Holds the player's items as a single shared instance and mirrors them onto ItemSlot widgets.
 * Entries are matched by Name. Adding to a matching stack raises its Amount, and removing lowers
 * it, dropping the entry at zero. Every change refreshes these slots and the market's slots.
 * Capacity is the number of slots. SelectedItem is set from the slot toggles and is cleared when
 * its stack is removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    /// <summary>
    /// The first Inventory to run Awake becomes Instance; any later one destroys its own
    /// GameObject.
    /// </summary>
    public static Inventory Instance = null;


    public List<Item> items;

    /// <summary>
    /// Filled in the editor by OnValidate from the ItemSlot children of itemsParent, so slot order
    /// follows hierarchy order.
    /// </summary>
    [SerializeField]
    private Transform itemsParent;

    [SerializeField]
    private ItemSlot[] itemSlots;

    public Item SelectedItem;

    public int Gold;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        Gold = 1000;
    }

    /// <summary>
    /// OnValidate runs in the editor when values change, so the slots preview the serialized items.
    /// </summary>
    void OnValidate()
    {
        if(itemsParent != null)
            itemSlots = itemsParent.GetComponentsInChildren<ItemSlot>();

        RefreshUI();
    }

    public void RefreshUI()
    {
        // Both loops share i. The first fills slots up to the smaller of the two counts, and the
        // second blanks the rest. For example, with 2 items and 5 slots, slots 0–1 are filled and
        // slots 2–4 are set to null. Items beyond the slot count are not shown.
        int i = 0;
        for(; i < items.Count && i < itemSlots.Length; i++)
        {
            itemSlots[i].item = items[i];
        }

        for(; i < itemSlots.Length; i++)
        {
            itemSlots[i].item = null;
        }
    }

    public bool AddItem(Item item)
    {
        for(int i = 0; i < items.Count; i++)
        {
            // A same-named stack grows by FertiliserBonus instead of getting a new entry, e.g.
            // Amount 3 plus a bonus of 1 gives 4. If the bonus is 0, the loop moves on and the
            // item may be added as a separate entry.
            if (items[i].Name == item.Name)
            {
                if (item.FertiliserBonus != 0)
                {
                    items[i].Amount = items[i].Amount + item.FertiliserBonus;
                    RefreshUI();
                    MarketController.Instance.RefreshUI();
                    return true;

                }
            }
        }

        
        // Full means at least as many entries as slots; stacking above is still allowed when full.
        if (IsFull())
            return false;

        // The passed Item object itself is stored, so later Amount changes to this stack change
        // that same object.
        items.Add(item);
        RefreshUI();
        MarketController.Instance.RefreshUI();

        return true;
    }

    public bool RemoveItem(Item item)
    {
        // Only the first same-named entry with an Amount of 1 or more is changed. The method
        // returns false if there is no such entry.
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Name == item.Name)
            {
                // The last unit removes the whole entry. SelectedItem is cleared so it no longer
                // refers to a removed item.
                if (items[i].Amount == 1)
                {
                    items.RemoveAt(i);
                    RefreshUI();
                    MarketController.Instance.RefreshUI();
                    SelectedItem = null;
                    return true;
                }
                else
                {
                    if (items[i].Amount > 1)
                    {
                        items[i].Amount--;
                        RefreshUI();
                        MarketController.Instance.RefreshUI();
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool RemoveItemAmount(Item item, int amount)
    {
        // A zero amount is logged but not rejected; the search below still runs.
        if(amount == 0)
        {
            Debug.LogError("Trying To Remove Zero, Of Item " + item.Name + "\nIs This Correct?");
        }

        for (int i = 0; i < items.Count; i++)
        {
            
            // Only a stack holding at least the requested amount qualifies, e.g. a request for 3
            // skips a stack of 2.
            if (items[i].Name == item.Name && items[i].Amount >= amount)
            {
                // A stack of 1 can only meet a request of 1 or 0, and either way the entry is
                // removed.
                if (items[i].Amount == 1)
                {
                    items.RemoveAt(i);
                    RefreshUI();
                    MarketController.Instance.RefreshUI();
                    SelectedItem = null;
                    return true;
                }
                else
                {
                    if (items[i].Amount > 1)
                    {
                        // For example, 5 minus 3 leaves 2 and the stack stays, while 5 minus 5
                        // leaves 0 and the entry is dropped below.
                        items[i].Amount = items[i].Amount - amount;

                        if (items[i].Amount <= 0)
                        {
                            items.RemoveAt(i);
                            RefreshUI();
                            MarketController.Instance.RefreshUI();
                            SelectedItem = null;
                            return true;
                        }
                        RefreshUI();
                        MarketController.Instance.RefreshUI();
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool IsFull()
    {
        // For example, 5 items and 5 slots counts as full.
        return items.Count >= itemSlots.Length;
    }

    public void ChangeSelectedItem(bool isOn)
    {
       
        // Only a toggle switching on changes the selection; switching off leaves SelectedItem as
        // it was.
        if (isOn)
        {
            for (int i = 0; i < itemSlots.Length; i++)
            {
                // The first toggled-on slot decides the selection. With 3 items, slot 2 selects
                // items[2]. With 2 items, the inner loop does not run and SelectedItem becomes
                // null.
                if (itemSlots[i].GetComponent<Toggle>().isOn)
                {
                    for (int j = i; j < items.Count; j++)
                    {
                        if (items[i] != null)
                        {
                            SelectedItem = items[i];
                            Debug.Log(SelectedItem.Name);
                            return;
                        }
                    }
                    SelectedItem = null;
                    return;
                }
            }
        }
 
    }
}
