using System;
using System.Collections.Generic;
using UnityEngine;
using elbeRo;
using elbeRo.Database;
using elbeRo.Attributes;


namespace PetHotel.GameLogic.Items
{
    /// <summary>
    /// Item settings.
    /// </summary>
    public sealed class ItemSettings:IdAsset
    {
        #region Properties

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            // Reference items forward their display data to the target; with no target set they
            // use their own fields.
            get
            {
                return type == ItemType.Reference && reference != null ?  reference.Name : itemName;
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description
        {
            get
            {
                return type == ItemType.Reference && reference != null ? reference.Description : itemDescription;
            }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        public Sprite Image
        {
            get
            {
                return type == ItemType.Reference && reference != null ? reference.Image : image;
            }
        }

        /// <summary>
        /// Gets the price.
        /// </summary>
        public int Price
        {
            get
            {
                // Unlike Count, Price follows the reference, so a reference item can carry its own
                // stack size but not its own price.
                return type == ItemType.Reference && reference != null ? reference.Price :attributes.price;
            }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        public int Count
        {
            // Not forwarded to the reference, so each reference keeps its own count.
            get { return attributes.count; }
        }

        /// <summary>
        /// Gets the small icon.
        /// </summary>
        public Sprite SmallIcon
        {
            get
            {
                return type == ItemType.Reference && reference != null ? reference.SmallIcon : smallIcon;
            }
        }

        /// <summary>
        /// Gets the type icon.
        /// </summary>
        public Sprite TypeIcon
        {
            get
            {
                return type == ItemType.Reference && reference != null ? reference.TypeIcon : typeIcon;
            }
        }

        /// <summary>
        /// Gets the reward sound.
        /// </summary>
        public AudioObject RewardSound
        {
            get
            {
                return type == ItemType.Reference && reference != null ? reference.RewardSound : rewardSound;
            }
        }

        /// <summary>
        /// Gets the pick sound.
        /// </summary>
        public AudioObject PickSound
        {
            get
            {
                return type == ItemType.Reference && reference != null ? reference.PickSound : pickSound;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public ItemType Type
        {
            get { return type; }
        }

        /// <summary>
        /// Gets the reference.
        /// </summary>
        public ItemSettings Reference
        {
            get { return reference; }
        }

        #endregion

        #region Exposed

        /// <summary>
        /// The item type.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private ItemType type;

        /// <summary>
        /// The reference.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private ItemSettings reference;

        /// <summary>
        /// The name of this item, used for displaying.
        /// </summary>
        [LocalizedString]
        [VerifyLocalizationAvailable]
        [Tooltip("This will be used as loca id.")]
        [SerializeField]
        [HideInInspector]    
        private string itemName;
        /// <summary>
        /// The description of this item.
        /// </summary>
        [LocalizedString]
        [VerifyLocalizationAvailable]
        [SerializeField]
        [HideInInspector]
        private string itemDescription;

        /// <summary>
        /// The image.
        /// </summary>
        [Preview(typeof(Sprite))]
        [SerializeField]
        [HideInInspector]
        private Sprite image;

        /// <summary>
        /// The small icon.
        /// </summary>
        [Preview(typeof(Sprite))]
        [SerializeField]
        [HideInInspector]
        private Sprite smallIcon;

        /// <summary>
        /// The type icon.
        /// </summary>
        [Preview(typeof(Sprite))]
        [SerializeField]
        [HideInInspector]
        private Sprite typeIcon;

        /// <summary>
        /// The attributes.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private ItemAttributes attributes;
        /// <summary>
        /// A list of components this item has. This list is dynamic and may be modified by the inspector.
        /// </summary>
        [VerifyContiguous]
        [VerifyNotNull]
        [HideInInspector]        [SerializeField]
        private List<AbstractItemComponent> components;

        /// <summary>
        /// Header groups the sound fields in the inspector, though HideInInspector means a custom
        /// editor draws them.
        /// </summary>
        [VerifyNotNull]
        [Header("Sound")]
        [HideInInspector]        [SerializeField]
        private AudioObject rewardSound;
        [VerifyNotNull]
        [HideInInspector]        [SerializeField]
        private AudioObject pickSound;

        #endregion

        #region Message Functions

        /// <summary>
        /// Keeps the component list non-null for assets serialized before the list existed, so the
        /// lookup methods can iterate it.
        /// </summary>
        private void OnEnable()
        {
            if(components == null)
            {
                components = new List<AbstractItemComponent>();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the first component with the specified type.
        /// </summary>
        /// <returns>The component.</returns>
        /// <param name="type">Type.</param>
        public AbstractItemComponent GetComponent(Type type)
        {
            // For a reference item this searches the target's components, not its own.
            var list = GetComponents();

            for (int i = 0, length = list.Count; i < length; i++)
            {
                var component = list[i];

                // The truthiness check skips null entries and destroyed components;
                // IsAssignableFrom also matches subclasses of the requested type.
                if(component && type.IsAssignableFrom(component.GetType()))
                {
                    return component;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the component.
        /// </summary>
        /// <returns>The component.</returns>
        /// <typeparam name="T">The 1st type parameter. Make sure this is <c>AbstractItemComponent</c> or a derived class.</typeparam>
        public T GetComponent<T>()
            where T:AbstractItemComponent
        {
            var list = GetComponents();

            for(int i=0, length = list.Count; i < length; i++)
            {
                var component = list[i];

                if (component && typeof(T).IsAssignableFrom(component.GetType()))
                {
                    return component as T;
                }
            }

            // Returns null when no component matches.
            return default(T);
        }

        /// <summary>
        /// Returns all components with the specified type.
        /// </summary>
        /// <param name="results">Results.</param>
        /// <param name="type">Type.</param>
        public void GetComponents(IList<AbstractItemComponent> results, Type type)
        {
            // Appends to results without clearing it, so the caller owns and resets the list.
            var list = GetComponents();

            for(int i=0, length = list.Count; i < length; i++)
            {
                var component = list[i];

                if (component && type.IsAssignableFrom(component.GetType()))
                {
                    results.Add(component);
                }
            }
        }

        /// <summary>
        /// Gets the components.
        /// </summary>
        /// <returns>The components.</returns>
        public List<AbstractItemComponent> GetComponents()
        {
            // Returns the live list, not a copy; adding to or removing from it changes the item
            // asset itself.
            return type == ItemType.Reference && Reference ? Reference.components : components;
        }

        /// <summary>
        /// Gets the components.
        /// </summary>
        /// <returns>The components.</returns>
        /// <param name="results">Results.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public void GetComponents<T>(IList<T> results) 
            where T:AbstractItemComponent
        {
            var list = GetComponents();

            for (int i = 0, length = list.Count; i < length; i++)
            {
                var component = list[i];

                if (component && typeof(T).IsAssignableFrom(component.GetType()))
                {
                    results.Add(component as T);
                }
            }
        }

        #endregion
    }
}
