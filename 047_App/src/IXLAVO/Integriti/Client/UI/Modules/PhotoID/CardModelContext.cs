/*
 * Pairs a user with a card in one object, and lists descriptors for those two members so that code
 * working from property descriptors can show or bind them without an instance.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System.Windows;
using System.ComponentModel;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID
{
    public class CardModelContext
    {
        public CardModelContext()
        {
        }

        public User User { get; set; }

        public Card Card { get; set; }

        /// <summary>
        /// Builds a new list on each call, with User before Card. Each descriptor's name and type
        /// match the instance property of the same name, and its display name matches too.
        /// </summary>
        public static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            List<PropertyDescriptor> extraProps = new List<PropertyDescriptor>();
            extraProps.Add(new DynamicPropertyDescriptor("User", typeof(User), new Attribute[] { new DisplayNameAttribute("User") }, false));
            extraProps.Add(new DynamicPropertyDescriptor("Card", typeof(Card), new Attribute[] { new DisplayNameAttribute("Card") }, false));

            return extraProps;
        }
    }
}
