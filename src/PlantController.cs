using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pot that cycles empty, seed, grown, harvest, dead and back to empty on clicks.
/// </summary>
public class PlantController : MonoBehaviour
{

    public enum growthstage
    {
        empty,
        seed,
        sapling,
        plant,
        havest,
        dead
    };

    public enum CropHarvested
    {
        Corn,
        Wheat,
        Apple
    }

    public growthstage plantGrowth;
    public CropHarvested cropHarvested;

    public Text GrowthTime;
    private float DisplayGrowthTime;
    /// <summary>
    /// Growth is split into three equal waits, one per growth image.
    /// </summary>
    private const float GROWTHSTAGES = 3;


    public Sprite EmptyPot;
    public Sprite SeededPot;
    public Sprite DeadPlant;

    List<Sprite> GrowthStageImages;

    SpriteRenderer plantRenderer; //VISUAL COMPONENT

    Inventory inventory;

    public Item FruitItem;

    private Timer plantTimer;//This is to controll the timer that we want.

    public float GrowTime = 9;

    // Use this for initialization
    void Start()
    {
        // Adds its own Timer to show the countdown in the GrowthTime text.
        plantTimer = gameObject.AddComponent<Timer>(); //Timer component adding to our game object
        plantTimer.SetTextObject(GrowthTime);  //Sets the countdown text.
        plantRenderer = gameObject.GetComponent<SpriteRenderer>(); //ASSIGN REF

        inventory = Inventory.Instance;

        if (plantRenderer == null)//ERROR CHECK
        {
            //NO SPRITE RENDERER
            Debug.Log("ERROR: No Image!");
        }
    }

    /// <summary>
    /// Shows each growth image after time/3 seconds, e.g. 15s wheat switches at 5, 10 and 15s.
    /// Images beyond three would take longer than time.
    /// </summary>
    IEnumerator GrowPlant(float time) //GENERIC GROWTH TIME METHOD
    {
        float waitTime = time / GROWTHSTAGES; //EG 9s/3 = wait time

        for (int i = 0; i < GrowthStageImages.Count; i++)
        {
            yield return new WaitForSeconds(waitTime); //WAIT ONE STAGE
            plantRenderer.sprite = GrowthStageImages[i];//SET NEXT IMAGE
         
        }

        // Harvest is allowed only after the last image is shown.
        plantGrowth = growthstage.havest;//PROGRESS TO SET NEXT GROWTH STAGE VALUE
    }

    /// <summary>
    /// Clicks during seed, sapling or plant stages do nothing.
    /// </summary>
    void OnMouseDown()
    {
        switch (plantGrowth)
        {
            case growthstage.empty:
                //IF NO SELECTED ITEM, RETURN
                if (inventory.SelectedItem == null) return; //EG IF NO SEEDS, NO POINT PLANTING
              
                // Matches the selected item by Name; a non-seed item leaves the pot empty.
                switch (inventory.SelectedItem.Name) //IF SELECTED HAS NAME, SET GROWTH
                {
                    case "Wheat Seed":
                        GrowthStageImages = ItemController.Instance.WheatGrowthImages;
                        GrowTime = inventory.SelectedItem.GrowthTime;
                        cropHarvested = CropHarvested.Wheat;
                        PlantSeed();
                        break;

                    case "Corn Seed":
                        GrowthStageImages = ItemController.Instance.CornGrowthImages;
                        GrowTime = inventory.SelectedItem.GrowthTime;
                        cropHarvested = CropHarvested.Corn;
                        PlantSeed();
                        break;


                    case "Apple Seed":
                        GrowthStageImages = ItemController.Instance.AppleGrowthImages;
                        GrowTime = inventory.SelectedItem.GrowthTime;
                        cropHarvested = CropHarvested.Apple;
                        PlantSeed();
                        break;
                }
                break; 
            case growthstage.havest:
                plantRenderer.sprite = DeadPlant;
                plantGrowth = growthstage.dead;
                // Crop index comes from the CropHarvested value, so the enum order must match
                // CropList.
                inventory.AddItem(ItemController.Instance.CropList[((int)cropHarvested)]); //ADD ITEM TO INVENTORY
                break;
            case growthstage.dead:
                plantRenderer.sprite = EmptyPot; //SET BACK TO EMPTY
                plantGrowth = growthstage.empty;
                break;
        }
    }

    /// <summary>
    /// Removes one seed before growth starts; the countdown and growth share GrowTime so they
    /// finish together.
    /// </summary>
    private void PlantSeed()
    {
        inventory.RemoveItem(inventory.SelectedItem);
        plantRenderer.sprite = SeededPot;
        plantGrowth = growthstage.seed;
        plantTimer.SetTimer(GrowTime);
        StartCoroutine(GrowPlant(GrowTime));
        plantTimer.StartTimer();
    }

}
