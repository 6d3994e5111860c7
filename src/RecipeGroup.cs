/*
 * A recipe list asset: GetRecipeFor returns the first recipe whose IsMatch accepts the items and
 * type, or null if none does.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Recipe group", menuName = "Craft/Recipe group", order = 0)]
public class RecipeGroup : ScriptableObject
{
    [SerializeField] private System.Collections.Generic.List<Recipe> availableRecipes = new System.Collections.Generic.List<Recipe>();

    #region Methods
    public Recipe GetRecipeFor(System.Collections.Generic.IList<IconItem> items, Recipe.RecipeType type)
    {
        return availableRecipes.Find(x => x.IsMatch(items, type));
    }

    public Recipe GetRandomRecipe()
    {
        if (availableRecipes.Count == 0)
        {
            return null;
        }

        // The upper bound of the integer Random.Range is exclusive, so any index is valid.
        return availableRecipes[Random.Range(0, availableRecipes.Count)];
    }
    #endregion
}
