/*
 * Lets a player interact with a scene object: CanInteract always allows it, and OnUse fires
 * onInteraction, which listeners such as RecipeOpener subscribe to.
 */
using Localization;
using UnityEngine;
using UnityEngine.Events;

namespace Interactables
{
    public class InteractableObject : MonoBehaviour, InteractionObject
    {
        [SerializeField]
        private UnityEvent onInteraction;

        [SerializeField]
        private LocalizedStringBundle objectName;

        [SerializeField]
        private Sprite sprite;

        public UnityEvent OnInteraction => onInteraction;

        /// <summary>
        /// This relies on a conversion from LocalizedStringBundle to string.
        /// </summary>
        public string GetName => objectName;
        public Sprite GetSprite => sprite;

        public bool CanInteract(Player player)
        {
            return true;
        }

        public void OnUse(Player player)
        {
            onInteraction.Invoke();
        }
    }
}
