/*
 * When the InteractableObject on this object is used, every recipe in the list is unlocked in the
 * scene's RecipesHolder.
 */
using UnityEngine;

public class RecipeOpener : MonoBehaviour
{
    [SerializeField]
    private System.Collections.Generic.List<Recipe> recipesToBeOpened;

    private void Start()
    {
        var button = GetComponent<Interactables.InteractableObject>();
        // Without the component no listener is added, and this script does nothing.
        if (button)
        {
            button.OnInteraction.AddListener(OpenRecipes);
        }
    }

    private void OpenRecipes()
    {
        // The holder is looked up at interaction time. Null entries are skipped, and OpenRecipe
        // ignores recipes already found.
        var recipesHolder = FindObjectOfType<RecipesHolder>();
        
        if (recipesHolder != null)
        {
            for (var i = 0; i < recipesToBeOpened.Count; i++)
            {
                if (recipesToBeOpened[i] == null)
                {
                    Debug.LogWarning("Empty recipe found.");
                    continue;
                }
                
                recipesHolder.OpenRecipe(recipesToBeOpened[i]);
            }
        }
        else
        {
            Debug.LogError("Can't open recipe. RecipeHolder not found");
        }
    }
}
