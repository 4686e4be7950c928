/*
 * Saves and loads lists of action bindings as JSON, one file per binding type per named group,
 * laid out as Location/group/TypeName.json under the build-data folder. Load without a group name
 * gathers the lists from every group that has a file for the requested type.
 */
using System.Collections.Generic;
using System.Linq;
using Daltalia.IO;
using Daltalia.Misc;

namespace Daltalia.Input.Actions
{
    public class ActionsBindingsSerializerImpl : ActionsBindingsSerializer
    {
        public const string Location = Path.BuildDataPath + "/TypedSerialization";

        /// <summary>
        /// Group "Player" and a type named X give "($builddata)/TypedSerialization/Player/X.json",
        /// still in token form.
        /// </summary>
        public static string GetFileName<T>(string groupName)
        {
            return string.Format("{0}/{1}/{2}.json", Location, groupName, typeof (T).Name);
        }

        public IEnumerable<string> GetGroupNames<T>()
            where T : ActionEventBinding
        {
            if (!Directory.Exists(Location))
                return new string[0];

            string[] directories = Directory.GetDirectories(Location);

            // Keeps only folders that hold a file for T, so groups saved for other binding types
            // are left out. GetFileName takes each folder's last segment as its group name.
            List<string> result = directories.Select(System.IO.Path.GetFileName)
                .Where(groupName => File.Exists(GetFileName<T>(groupName)))
                .ToList();
            return result;
        }

        public List<T> Load<T>()
            where T : ActionEventBinding
        {
            var result = new List<T>();

            foreach (string groupName in GetGroupNames<T>())
            {
                List<T> bindings = Load<T>(groupName);
                // A group whose file loads as null is skipped rather than failing the whole load.
                if (bindings != null)
                    result.AddRange(bindings);
            }

            return result;
        }

        public List<T> Load<T>(string groupName)
            where T : ActionEventBinding
        {
            string fileName = GetFileName<T>(groupName);

            T[] bindingsArray = JsonSerialization.LoadData<T[]>(fileName);
            if (bindingsArray == null)
                return null;

            var result = new List<T>(bindingsArray);

            return result;
        }

        public void Save<T>(List<T> bindings, string groupName)
            where T : ActionEventBinding
        {
            string fileName = GetFileName<T>(groupName);

            JsonSerialization.SaveData(bindings, fileName);

        }
    }
}
