/*
 * Acts as a shared instance holding the market's item catalogue and the player's money, and shows
 * the catalogue in MarketSlot widgets. Start copies ItemController's crops and then its seeds,
 * sets Money to 1000 and fills the slots. Slot purchases and sales change Money through its
 * setter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarketController : MonoBehaviour
{

    public static MarketController Instance = null;

    [SerializeField]
    private List<Item> items;

    [SerializeField]
    private Transform itemsParent;

    [SerializeField]
    private MarketSlot[] marketSlots;

    private int _money;

    /// <summary>
    /// Each assignment rewrites MoneyValue's text with a pound sign, e.g. 950 shows "£950".
    /// MoneyValue must be assigned before the first set.
    /// </summary>
    public int Money
    {
        get
        {
            return _money;
        }

        set
        {
            _money = value;
            MoneyValue.text = "£" + _money.ToString();
        }
    }

    public Text MoneyValue;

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
        // Crops are added before seeds, so the crop slots come first.
        items.AddRange(ItemController.Instance.CropList);
        items.AddRange(ItemController.Instance.SeedList);

        Money = 1000;

        RefreshUI();
    }

    void OnValidate()
    {
        if (itemsParent != null)
            marketSlots = itemsParent.GetComponentsInChildren<MarketSlot>();

        RefreshUI();
    }

    public void RefreshUI()
    {
       
        // As in Inventory, slots are filled up to the item count and the rest cleared. For
        // example, 6 items and 8 slots leave the last 2 empty.
        int i = 0;
        for (; i < items.Count && i < marketSlots.Length; i++)
        {
            marketSlots[i].item = items[i];
        }

        for (; i < marketSlots.Length; i++)
        {
            marketSlots[i].item = null;
        }
    }

}
