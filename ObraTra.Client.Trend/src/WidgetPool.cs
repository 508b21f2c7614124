using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Static pool of chart UI elements per parent Canvas. InstanceType needs a public
    /// parameterless constructor, because Activator creates it, and must be a UIElement, because it
    /// is cast and added to the canvas.
    /// </summary>
    public class WidgetPool<CollectionType, InstanceType> where InstanceType : CollectionType
    {
        /// <summary>
        /// Implement delegate within WidgetPool
        /// </summary>
        /// <param name="newItem"></param>
        /// <param name="tag"></param>
        public delegate void NewItemInitializer(InstanceType newItem, object tag);

        /// <summary>
        /// These static dictionaries exist once per pair of type arguments and are shared by all
        /// callers, keyed by canvas.
        /// </summary>
        private static Dictionary<object, List<CollectionType>> _activeCollectionTypes = new Dictionary<object, List<CollectionType>>();
        private static Dictionary<object, List<CollectionType>> _availableCollectionTypes = new Dictionary<object, List<CollectionType>>();
        private static Dictionary<object, int> _itemBlockSize = new Dictionary<object, int>();        

        /// <summary>
        /// Private constructor: the pool is used only through its static members.
        /// </summary>
        private WidgetPool()
        {            
        }

        /// <summary>
        /// Initialize the UIElements and save to container
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="blockSize"></param>
        public static void Initialize(Canvas parent, int blockSize)
        {
            // If there are populated collections include the Canvas as parent          
            if (!_activeCollectionTypes.ContainsKey(parent))
            {
                // Initialize must run for a canvas before GetItems or ReleaseItems, otherwise the
                // dictionary lookups throw KeyNotFoundException. Repeated calls keep the first
                // block size.
                _activeCollectionTypes.Add(parent, new List<CollectionType>());
                _availableCollectionTypes.Add(parent, new List<CollectionType>());
                _itemBlockSize.Add(parent, blockSize);
            }
        }

        /// <summary>
        /// switch the Invisible objects from available data to the active list. If the available list is lacking in objects allow 
        /// the delegate to initialize the object you created
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="numberOfItems"></param>
        /// <param name="initializer"></param>
        /// <returns></returns>
        public static List<CollectionType> GetItems(Canvas parent, int numberOfItems, NewItemInitializer initializer)
        {
            // Same as the four-argument overload with a null tag passed to the initializer.
            return(GetItems(parent, numberOfItems, initializer, null));
        }

        /// <summary>
        /// switch the Invisible objects from available data to the active list. If the available list is lacking in objects allow 
        /// the delegate to initialize the object you created
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="numberOfItems"></param>
        /// <param name="initializer"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static List<CollectionType> GetItems(Canvas parent, int numberOfItems, NewItemInitializer initializer, object tag)
        {
            // Make sure we have enough UI objects (the collection will only be populated after 
            // they are first needed)
            if (_availableCollectionTypes[parent].Count < numberOfItems)
            {
                // Create the next bunch of UI Api Objects                
                for (int index = 0; index < numberOfItems; index += 1)
                {
                    // Create a new object
                    InstanceType item = (InstanceType)Activator.CreateInstance(typeof(InstanceType));
                    // The initializer runs before the element is added to the canvas.
                    if (initializer != null)
                    {
                        initializer(item, tag);
                    }
                    // Initialize the new UI object with the initializer

                    // Make the UI object child of the Chart Panel
                    UIElement uiElement = item as UIElement;
                    // New elements stay children of the canvas; the pool afterwards only moves
                    // them between lists and collapses them.
                    parent.Children.Add(uiElement);

                    // Add it to the available Collection of UI Objects
                    _availableCollectionTypes[parent].Add(item);
                }
            }
            // Remove the needed UI objects from the available collection
            List<CollectionType> availableItems = _availableCollectionTypes[parent].GetRange(0, numberOfItems);
            // Items are taken from the front of the available list. With 3 available and 5
            // requested, 5 are created (8 in total), the first 5 are returned and 3 remain.
            _availableCollectionTypes[parent].RemoveRange(0, numberOfItems);

            // Add this UI objects to the active collection
            _activeCollectionTypes[parent].AddRange(availableItems);

            // Returned items keep their current Visibility; released ones come back collapsed, so
            // callers must make them visible.
            return (availableItems);
        }

        /// <summary>
        /// transfer the items from active list to available list and set visibility to disappear
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="items"></param>
        public static void ReleaseItems(Canvas parent, List<CollectionType> items)
        {
            // remove items from active list and set visibility to disappear
            foreach (CollectionType item in items)
            {
                // Hide the returned objects
                UIElement uiObj = item as UIElement;
                // Each released element is collapsed and removed from the active list before being
                // added back to the available list.
                uiObj.Visibility = Visibility.Collapsed;
                _activeCollectionTypes[parent].Remove(item);
            }
        
            // Add all the items to the inactive collection
            _availableCollectionTypes[parent].AddRange(items);

            // hide all the active objects
            foreach (CollectionType item in items)
            {
                UIElement uiObj = item as UIElement;
                uiObj.Visibility = Visibility.Collapsed;
            }

            // hide whole poll - unused ones
            foreach (CollectionType item in _availableCollectionTypes[parent])
            {
                // Afterwards every available element for this canvas is collapsed.
                UIElement uiObj = item as UIElement;
                uiObj.Visibility = Visibility.Collapsed;
            }
        }
    }
}
