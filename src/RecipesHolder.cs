/*
 * Keeps the IDs of the recipes the player has found and saves them as JSON under "Recipes". Start
 * subscribes to save events, then loads once ItemDatabase reports ready. A level reload runs the
 * same wait and load. OpenRecipe adds each ID once, and GetRecipe maps an index to a Recipe
 * through Recipe.GetRecipeByID.
 */
using System;
using System.Collections;
using Localization;
using UnityEngine;

public class RecipesHolder : MonoBehaviour
{
    private RecipesData data = new RecipesData();

    public int RecipesCount
    {
        get { return data.FoundRecipes.Count; }
    }

    public Recipe GetRecipe(int index)
    {
        // The index must be from 0 to RecipesCount - 1, or the list indexer throws.
        var recipeID = data.FoundRecipes[index];
        return Recipe.GetRecipeByID(recipeID);
    }

    [Serializable]
    public class RecipesData
    {
        /// <summary>
        /// SerializeField makes JsonUtility write this private list, and its name becomes the JSON
        /// key.
        /// </summary>
        [SerializeField]
        private System.Collections.Generic.List<string> foudRecipes = new System.Collections.Generic.List<string>();

        public System.Collections.Generic.List<string> FoundRecipes
        {
            get { return foudRecipes; }
        }
    }

    private void OnEnable()
    {
        EventManager.Instance.OnLevelReloadEnd += Reset;
    }

    private void OnDisable()
    {
        EventManager.Instance.OnLevelReloadEnd -= Reset;
    }

    private void Reset()
    {
        StartCoroutine(DoReset());
    }

    protected IEnumerator WaitForDatabaseIsReady()
    {
        var wait = new WaitForEndOfFrame();

        // This polls at the end of each frame and never finishes while Ready stays false.
        while (!ItemDatabase.Instance.Ready)
        {
            yield return wait;
        }
    }

    #region Unity Methods
    
    private IEnumerator DoReset()
    {
        yield return WaitForDatabaseIsReady();
        Load();
    }
    private IEnumerator Start()
    {
        // The subscription comes before the wait, so a save during the wait writes whatever data
        // currently holds.
        EventManager.Instance.OnSaveGame += Save;
        
        yield return WaitForDatabaseIsReady();
        Load();
    }

    protected void OnDestroy()
    {
        EventManager.Instance.OnSaveGame -= Save;
    }
    #endregion

    #region
    public void Save()
    {
        var str = JsonUtility.ToJson(data, true);
        PlayerSaveManager.AddSave("Recipes", str);
    }

    private void Load()
    {
        var key = "Recipes";

        // With no saved key, data is left unchanged, so recipes already in memory survive a
        // reload.
        if (PlayerSaveManager.HasKey(key))
        {
            var str = PlayerSaveManager.LoadSave<string>(key);
            data = JsonUtility.FromJson<RecipesData>(str);
        }
    }
    #endregion

    public void OpenRecipe(Recipe recipe)
    {
        // Checking Contains first keeps the list free of duplicate IDs.
        if (!data.FoundRecipes.Contains(recipe.RecipeID))
        {
            data.FoundRecipes.Add(recipe.RecipeID);
        }
    }
}
