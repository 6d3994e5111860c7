/*
 * Tests recipe opening, counting, saving and matching, the pausing panel with its gear, DataPrefs
 * file round trips, prefab lookup by asset path, and ResourcesLoader. MakeRecipe registers each
 * recipe as a resource under "Recipes/" plus its id. After a save, a holder only gets recipes back
 * when they can be found there again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class RecipeAndDataTests : SceneTest
{
    /// <summary>
    /// Fills in the serialized fields through EngineHost and registers the recipe, so later loading
    /// by id can find it.
    /// </summary>
    static Recipe MakeRecipe(string id, Recipe.RecipeType type, params string[] ingredients)
    {
        Recipe recipe = ScriptableObject.CreateInstance<Recipe>();
        EngineHost.SetField(recipe, "recipeID", id);
        EngineHost.SetField(recipe, "type", type);
        EngineHost.SetField(recipe, "ingredients", ingredients.ToList());
        EngineHost.AddResource("Recipes/" + id, recipe);
        return recipe;
    }

    [Fact]
    public void UsingAnInteractableOpensItsRecipesInTheHolder()
    {
        Recipe stew = MakeRecipe("stew", Recipe.RecipeType.Cook, "Meat", "Water");
        Recipe knife = MakeRecipe("knife", Recipe.RecipeType.Craft, "Bolt");
        RecipesHolder holder = Make<RecipesHolder>("Recipes");
        GameObject book = new GameObject("Book");
        // The book stays inactive while its components and the recipe list are set up, so they
        // only start once configured.
        book.SetActive(false);
        Interactables.InteractableObject interactable = book.AddComponent<Interactables.InteractableObject>();
        RecipeOpener opener = book.AddComponent<RecipeOpener>();
        // The list holds a null entry and a repeated stew. The holder ends up with 2 recipes, and
        // the null entry logs "Empty recipe found."
        EngineHost.SetField(opener, "recipesToBeOpened", new List<Recipe> { stew, null, knife, stew });
        int used = 0;
        interactable.OnInteraction.AddListener(() => used++);
        book.SetActive(true);
        Frames(1);

        // OnUse both raises OnInteraction and opens the recipes.
        interactable.OnUse(null);
        Assert.Equal(1, used);
        Assert.Equal(2, holder.RecipesCount);
        Assert.Contains("Empty recipe found.", logs);

        // With the holder destroyed, using the book again logs exactly this one error.
        UnityEngine.Object.Destroy(holder.gameObject);
        Frames(1);
        interactable.OnUse(null);
        Assert.Single(errors, "Can't open recipe. RecipeHolder not found");
    }

    [Fact]
    public void FoundRecipesAreCountedOnceSavedAndLoadedBack()
    {
        Recipe stew = MakeRecipe("stew", Recipe.RecipeType.Cook, "Meat", "Water");
        Recipe knife = MakeRecipe("knife", Recipe.RecipeType.Craft, "Bolt");
        RecipesHolder holder = Make<RecipesHolder>("Recipes");
        Frames(1);
        holder.OpenRecipe(knife);
        holder.OpenRecipe(stew);
        // Opening knife a second time adds nothing. Recipes keep their first-found order: knife at
        // 0, stew at 1.
        holder.OpenRecipe(knife);
        Assert.Equal(2, holder.RecipesCount);
        Assert.Same(stew, holder.GetRecipe(1));

        EventManager.Instance.OnSaveGame();
        holder.OpenRecipe(MakeRecipe("tea", Recipe.RecipeType.Cook, "Water"));
        Assert.Equal(3, holder.RecipesCount);
        // The reload event restores the saved set, so tea, which was found after the save, is
        // gone.
        EventManager.Instance.OnLevelReloadEnd();
        Frames(1);
        Assert.Equal(2, holder.RecipesCount);

        UnityEngine.Object.Destroy(holder.gameObject);
        RecipesHolder next = Make<RecipesHolder>("Recipes");
        // A new holder loads the saved recipes on startup and keeps their order.
        Frames(2);
        Assert.Equal(2, next.RecipesCount);
        Assert.Same(knife, next.GetRecipe(0));
    }

    [Fact]
    public void AGroupFindsTheRecipeOfTheIconsAndType()
    {
        RecipeGroup group = ScriptableObject.CreateInstance<RecipeGroup>();
        // A group with no recipes returns null from GetRandomRecipe.
        Assert.Null(group.GetRandomRecipe());
        Recipe stew = MakeRecipe("stew", Recipe.RecipeType.Cook, "Meat", "Water");
        Recipe soup = MakeRecipe("soup", Recipe.RecipeType.Cook, "Meat", "Water", "Water");
        EngineHost.SetField(group, "availableRecipes", new List<Recipe> { soup, stew });
        // The icons come in the order Water, Meat, while stew lists Meat, Water, so the match must
        // not depend on order. Soup needs Water twice, so how many of each ingredient also counts.
        List<IconItem> icons = new[] { "Water", "Meat" }.Select(name =>
        {
            IconItem icon = new GameObject(name).AddComponent<IconItem>();
            icon.Initialize(new GarbageItem(name, "d", 1, 1, ItemSize.Zero, "i", "p", 1, WearTypes.None, WearState.Inventory));
            return icon;
        }).ToList();

        Assert.Same(stew, group.GetRecipeFor(icons, Recipe.RecipeType.Cook));
        // Ingredients that match a recipe still return null when the recipe type differs.
        Assert.Null(group.GetRecipeFor(icons, Recipe.RecipeType.Craft));
        // Water alone matches neither recipe.
        Assert.Null(group.GetRecipeFor(icons.Take(1).ToList(), Recipe.RecipeType.Cook));
        Assert.Contains(group.GetRandomRecipe(), new[] { soup, stew });
    }

    [Fact]
    public void PanelPausesTimeAndTheGearTurnsAnyway()
    {
        UnityEvent onShow = new UnityEvent();
        UnityEvent onHide = new UnityEvent();
        string heard = "";
        onShow.AddListener(() => heard += "show ");
        onHide.AddListener(() => heard += "hide ");
        GameObject go = new GameObject("Panel");
        CanvasGroup group = go.AddComponent<CanvasGroup>();
        Panel panel = go.AddComponent<Panel>();
        EngineHost.SetField(panel, "onShow", onShow);
        EngineHost.SetField(panel, "onHide", onHide);
        // The gear is set to a speed of 90. The time scale is set to 0.5 first so the test can
        // check that Hide restores it.
        Gear gear = Make<Gear>("Gear", null, "speed", 90f);
        Time.timeScale = 0.5f;
        Frames(1, 0);

        panel.Show();
        // Show sets the time scale to 0 and makes the group visible and interactable.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, group.alpha);
        Assert.True(group.interactable);
        Frames(2, 0.5f);
        // Two unscaled 0.5 s frames turn the gear 90 degrees about z even though time is paused. A
        // 90 degree turn has quaternion z = sin(90°/2) = sin(π/4) ≈ 0.707.
        Assert.Equal((float)Math.Sin(Math.PI / 4), gear.transform.localRotation.z, 3);

        panel.Show();
        // A second Show raises onShow again. Hide brings back the earlier 0.5, not 1.
        panel.Hide();
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(0, group.alpha);
        Assert.Equal("show show hide ", heard);
    }

    /// <summary>
    /// Mixes a string with Unity vector and quaternion fields for the Unity-data round trip.
    /// </summary>
    [Serializable]
    class Place
    {
        public string name;
        public Vector3 position;
        public Vector2 size;
        public Quaternion rotation;
    }

    [Fact]
    public void DataPrefsRoundTripsPlainAndUnityData()
    {
        string folder = Application.persistentDataPath;
        DataPrefs.Save(Path.Combine(folder, "plain"), new List<int> { 1, 2, 3 });
        Assert.Equal(new[] { 1, 2, 3 }, DataPrefs.Load<List<int>>(Path.Combine(folder, "plain")));
        // Loading a path that was never saved returns null instead of throwing.
        Assert.Null(DataPrefs.Load<List<int>>(Path.Combine(folder, "missing")));

        Place place = new Place { name = "camp", position = new Vector3(1, 2, 3), size = new Vector2(4, 5), rotation = new Quaternion(0, 0.6f, 0, 0.8f) };
        DataPrefs.SaveWithUnityData(Path.Combine(folder, "place"), place);
        Place loaded = DataPrefs.LoadWithUnityData<Place>(Path.Combine(folder, "place"));
        Assert.Equal(("camp", place.position, place.size, place.rotation), (loaded.name, loaded.position, loaded.size, loaded.rotation));
        Assert.Null(DataPrefs.LoadWithUnityData<Place>(Path.Combine(folder, "missing")));

        DataPrefs.Save<Vector3, SurrogateVector3>(Path.Combine(folder, "vector"), new Vector3(7, 8, 9), new SurrogateVector3());
        Assert.Equal(new Vector3(7, 8, 9), DataPrefs.Load<Vector3, SurrogateVector3>(Path.Combine(folder, "vector"), new SurrogateVector3()));

        // Loading from a TextAsset made of the plain file's bytes gives the same list, so the
        // plain save and the TextAsset load share one format.
        TextAsset asset = new TextAsset(File.ReadAllBytes(Path.Combine(folder, "plain")));
        Assert.Equal(new[] { 1, 2, 3 }, DataPrefs.Load<List<int>, TextAsset>(asset));
    }

    /// <summary>
    /// The member names match the clip names registered under "Sounds/".
    /// </summary>
    enum Sounds
    {
        Click,
        Shot
    }

    [Fact]
    public void PrefabsAreFoundByAssetPathAndCopiedEachCall()
    {
        GameObject can = new GameObject("Can");
        EngineHost.AddResource("Prefabs/Icons/Can", can);
        EngineHost.AddResource("Prefabs/Weapons/Pistol", new GameObject("Pistol"));
        // PreLoad runs after the Icons and Weapons prefabs are registered. The Pickups prefab is
        // added after it and must still be found.
        ObjectManager.Instance.PreLoad();
        EngineHost.AddResource("Prefabs/Pickups/Can", new GameObject("CanPickUp"));

        GameObject first = ObjectManager.Instance.GetObject("Assets/Resources/Prefabs/Icons/Can.prefab");
        GameObject second = ObjectManager.Instance.GetObject("Assets/Resources/Prefabs/Icons/Can.prefab");
        // Each call returns a new instance, never the registered prefab itself.
        Assert.NotSame(first, second);
        Assert.NotSame(can, first);
        Assert.StartsWith("Can", first.name);
        Assert.StartsWith("Pistol", ObjectManager.Instance.GetObject("Assets/Resources/Prefabs/Weapons/Pistol.prefab").name);
        Assert.StartsWith("CanPickUp", ObjectManager.Instance.GetObject("Assets/Resources/Prefabs/Pickups/Can.prefab").name);
        Assert.Empty(errors);

        // An unknown asset path returns null and logs exactly one error.
        Assert.Null(ObjectManager.Instance.GetObject("Assets/Resources/Prefabs/Icons/None.prefab"));
        Assert.Single(errors);
    }

    [Fact]
    public void ResourcesLoaderLoadsByEnumNamesAndCropsPaths()
    {
        AudioClip click = Clip("Click");
        AudioClip shot = Clip("Shot");
        // Clips load in the enum's member order, Click then Shot.
        Assert.Equal(new[] { click, shot }, ResourcesLoader.LoadAll<AudioClip, Sounds>("Sounds/"));
        // The test expects ArgumentException for a non-enum type and also for Recipe.RecipeType.
        Assert.Throws<ArgumentException>(() => ResourcesLoader.LoadAll<AudioClip, int>("Sounds/"));
        Assert.Throws<ArgumentException>(() => ResourcesLoader.LoadAll<AudioClip, Recipe.RecipeType>("Sounds/"));

        Assert.Equal(new[] { "Click", null }, ResourcesLoader.GetNames("Sounds", "Cl"));
        // The folder is matched without regard to case. The result starts at that folder and stops
        // at the first dot, so "apple.old.png" becomes "apple".
        Assert.Equal("Resources/Icons/apple", ResourcesLoader.CropPath("Assets/Resources/Icons/apple.old.png", "resources"));
        Assert.Null(ResourcesLoader.CropPath("Assets/Icons/apple.png", "Resources"));
    }
}
