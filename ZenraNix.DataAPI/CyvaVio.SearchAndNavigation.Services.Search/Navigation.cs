/*
 * Data contracts for search navigators: a collection holds navigator items, and each item carries
 * modifiers with a count and an expression.
 */
using System;
using System.Runtime.Serialization;

namespace CyvaVio.SearchAndNavigation.Services.Search
{
   [DataContract]
   internal class NavigationModifier
   {
      [DataMember]
      public int Count { get; set; }

      [DataMember]
      public string Expression { get; set; }

      /// <summary>
      /// Without a Name, the member key is the property name, so this lowercase name maps to the
      /// JSON key "name".
      /// </summary>
      [DataMember]
      public string name { get; set; }
   }

   [DataContract]
   internal class NavigatorCollection
   {
      [DataMember]
      public NavigatorItem[] Items { get; set; }
   }

   [DataContract]
   internal class NavigatorItem
   {
      [DataMember]
      public int HitCount { get; set; }

      [DataMember]
      public string Type { get; set; }

      [DataMember]
      public NavigationModifier[] Modifiers { get; set; }

      [DataMember]
      public string name { get; set; }

      [DataMember]
      public string Label { get; set; }
   }

}
