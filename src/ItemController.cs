/*
 * Acts as a shared instance that, in Start, builds the three crops and three seeds as runtime
 * Items and appends them to CropList and SeedList. It also holds the growth sprites. Market and
 * order controllers copy these lists in their own Start, so their contents depend on this
 * list-building having run first. Other code looks items up by position, with Corn, Wheat and
 * Apple in that order matching their enums.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemController : MonoBehaviour
{
    public static ItemController Instance = null;

    public List<Item> CropList;
    public List<Item> SeedList;
    public List<Sprite> CornGrowthImages;
    public List<Sprite> WheatGrowthImages;
    public List<Sprite> AppleGrowthImages;

    public Sprite CornCropSprite;
    public Sprite CornSeedSprite;

    public Sprite WheatCropSprite;
    public Sprite WheatSeedSprite;

    public Sprite AppleCropSprite;
    public Sprite AppleSeedSprite;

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
        GenerateItemList();
    }

    /// <summary>
    /// Entries are appended without clearing, so any items set in the Inspector come first and
    /// shift the indices the other scripts rely on.
    /// </summary>
    private void GenerateItemList()
    {
        // Runtime instances from CreateInstance exist only while playing and are not saved as
        // assets.
        Item c1 = ScriptableObject.CreateInstance<Item>();
        c1.Name = "Corn";
        c1.Icon = CornCropSprite;
        c1.cost = 100;
        c1.Amount = 1;
        c1.FertiliserBonus = 1;
        CropList.Add(c1);


        // Seeds carry a GrowthTime in seconds, here 10, and crops leave it at 0.
        Item s1 = ScriptableObject.CreateInstance<Item>();
        s1.Name = "Corn Seed";
        s1.Icon = CornSeedSprite;
        s1.cost = 50;
        s1.Amount = 1;
        s1.FertiliserBonus = 1;
        s1.GrowthTime = 10.0f;
        SeedList.Add(s1);

        Item c2 = ScriptableObject.CreateInstance<Item>();
        c2.Name = "Wheat";
        c2.Icon = WheatCropSprite;
        c2.cost = 150;
        c2.Amount = 1;
        c2.FertiliserBonus = 1;
        CropList.Add(c2);

        Item s2 = ScriptableObject.CreateInstance<Item>();
        s2.Name = "Wheat Seed";
        s2.Icon = WheatSeedSprite;
        s2.cost = 50;
        s2.Amount = 1;
        s2.FertiliserBonus = 1;
        s2.GrowthTime = 15.0f;
        SeedList.Add(s2);

        // Apple is appended third, so it sits at index 2 in CropList, after Corn and Wheat.
        Item c3 = ScriptableObject.CreateInstance<Item>();
        c3.Name = "Apple";
        c3.Icon = AppleCropSprite;
        c3.cost = 50;
        c3.Amount = 1;
        c3.FertiliserBonus = 1;
        CropList.Add(c3);

        Item s3 = ScriptableObject.CreateInstance<Item>();
        s3.Name = "Apple Seed";
        s3.Icon = AppleSeedSprite;
        s3.cost = 10;
        s3.Amount = 1;
        s3.FertiliserBonus = 1;
        s3.GrowthTime = 5.0f;
        SeedList.Add(s3);
    }
}
