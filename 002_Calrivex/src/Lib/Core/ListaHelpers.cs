using System;
using System.ComponentModel;
using System.Reflection;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Provides a way to strongly type list objects to use in GUI outfit.
    /// </summary>
    public static class ListaHelpers
    {
        /// <summary>
        /// Uses reflection to get the type information about elements
        /// </summary>
        /// <param name="listItemType"></param>
        /// <returns></returns>
        public static PropertyDescriptorCollection GetListItemProperties (Type listItemType) {
 
            // Unlike Lista's own cache, this has no Browsable filter and no sort. It returns every
            // property of listItemType in TypeDescriptor order.
            PropertyDescriptorCollection retPropertyCollection = null;

            //
            // User has not provided a schema, so the built-in
            //   reflection techniques get the properties. Additionally,
            //   the properties are filtered to return only the 
            //   browsable properties.
            PropertyDescriptorCollection initialPropertyCollection;
            PropertyDescriptor[] propertyArray;

            //
            // Create an array of PropertyDescriptors,
            //   which can be used to initialize a 
            //   PropertyDescriptorCollection.
            //
            initialPropertyCollection = TypeDescriptor.GetProperties(listItemType);
            propertyArray = new PropertyDescriptor[initialPropertyCollection.Count];
            // The copy gives a separate collection, so changes to the result do not reach the one
            // returned by TypeDescriptor.
            initialPropertyCollection.CopyTo(propertyArray, 0);

            retPropertyCollection = new PropertyDescriptorCollection(propertyArray);
            return retPropertyCollection;
        }
    }
}
