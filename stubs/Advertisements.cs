/*
 * Stands in for the Unity Ads service (UnityEngine.Advertisements). No network work: it keeps its
 * state and says in one line what it does.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public class MetaData
    {
        public readonly string category;
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public MetaData(string category)
        {
            this.category = category;
        }

        public void Set(string key, object value) => values[key] = value;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Engine.Print("Unity Ads initialized with game id " + gameId);
        }

        public static void SetMetaData(MetaData metaData) =>
            Engine.Print($"Unity Ads metadata {metaData.category}: " + string.Join(", ", metaData.values.Select(v => v.Key + "=" + v.Value)));

        public static void Show() => Engine.Print("Unity Ads shows an ad");
    }
}
