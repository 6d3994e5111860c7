using System;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// A key of the language table; it reads as its localized text.
    /// </summary>
    [Serializable]
    public class LocalizedStringBundle
    {
        [SerializeField]
        private string key;

        public static implicit operator string(LocalizedStringBundle bundle)
        {
            return bundle == null ? null : LocalizationManager.GetLocalized(bundle.key);
        }
    }
}
