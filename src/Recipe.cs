using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A recipe: the names of the items it takes and the kind of work that makes it.
/// </summary>
[CreateAssetMenu(fileName = "Recipe", menuName = "Craft/Recipe", order = 1)]
public class Recipe : ScriptableObject
{
    public enum RecipeType
    {
        Craft,
        Cook
    }

    [SerializeField]
    private string recipeID;

    [SerializeField]
    private RecipeType type;

    [SerializeField]
    private List<string> ingredients = new List<string>();

    public string RecipeID
    {
        get { return recipeID; }
    }

    /// <summary>
    /// Same type, and the icons' item names are exactly the ingredients, in any order.
    /// </summary>
    public bool IsMatch(IList<IconItem> items, RecipeType type)
    {
        if (this.type != type || items.Count != ingredients.Count)
        {
            return false;
        }
        return items.Select(x => x.Item.Name).OrderBy(x => x).SequenceEqual(ingredients.OrderBy(x => x));
    }

    /// <summary>
    /// The recipe with this id among the Resources "Recipes", or null.
    /// </summary>
    public static Recipe GetRecipeByID(string id)
    {
        return System.Array.Find(Resources.LoadAll<Recipe>("Recipes"), x => x.RecipeID == id);
    }
}
