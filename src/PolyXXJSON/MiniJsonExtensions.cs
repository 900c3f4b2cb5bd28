/*
 * Extension methods that wrap MiniJSON: they encode a Hashtable or a string dictionary to JSON
 * text, and decode JSON text into an ArrayList or a Hashtable.
 */
using System.Collections;
using System.Collections.Generic;

namespace PolyXXJSON
{
    public static class MiniJsonExtensions
    {
        public static string toJson( this Hashtable obj )
        {
            return MiniJSON.jsonEncode( obj );
        }


        public static string toJson( this Dictionary<string, string> obj )
        {
            return MiniJSON.jsonEncode(obj);
        }
        
        /// <summary>
        /// The `as` cast returns null when the decoded root is not a JSON array, so callers must
        /// check the result.
        /// </summary>
        public static ArrayList arrayListFromJson( this string json )
        {
            return MiniJSON.jsonDecode( json ) as ArrayList;
        }


        /// <summary>
        /// Returns null when the decoded root is not a JSON object.
        /// </summary>
        public static Hashtable hashtableFromJson( this string json )
        {
            return MiniJSON.jsonDecode( json ) as Hashtable;
        }
    }
}
