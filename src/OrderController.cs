/*
 * Acts as a shared instance that lists one order per crop in OrderSlot widgets and toggles the
 * order canvas. Start copies ItemController's CropList, which needs that list to be built first,
 * then fills the slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrderController : MonoBehaviour
{
    public static OrderController Instance = null;

    [SerializeField]
    private List<Item> orders;

    [SerializeField]
    private Transform ordersParent;

    [SerializeField]
    private OrderSlot[] orderSlots;

    public Canvas OrderCanvas;
    private bool orderOpen;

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

        // Appending keeps any orders set in the Inspector ahead of the crops.
        orders.AddRange(ItemController.Instance.CropList);	
        RefreshUI();
    }

        void OnValidate()
    {
        if(ordersParent != null)
        orderSlots = ordersParent.GetComponentsInChildren<OrderSlot>();

        RefreshUI();
    }

    public void RefreshUI()
    {
        
        // Slots are filled up to the order count and the rest cleared, e.g. 3 orders and 4 slots
        // blank one.
        int i = 0;
        for (; i < orders.Count && i < orderSlots.Length; i++)
        {
            orderSlots[i].item = orders[i];
        }

        for (; i < orderSlots.Length; i++)
        {
            orderSlots[i].item = null;
        }
    }


    /// <summary>
    /// orderOpen starts false, so the first call enables the canvas. Only the Canvas component is
    /// toggled.
    /// </summary>
    public void OpenCloseOrders()
    {
        if (OrderCanvas != null)
        {
            if (!orderOpen)
            {
                OrderCanvas.enabled = true;
            }
            else
            {
                OrderCanvas.enabled = false;
            }
            orderOpen = !orderOpen;

        }
    }
}
