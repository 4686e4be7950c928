/*
 * Keeps explicit links between type dependencies and, after an object is built, resolves every
 * linked dependency with that object supplied as an override. A second pair of tables records
 * which lifetime manager each dependency was registered with, so dependencies that share one
 * manager also share their links. RegisterLifetimeManager and AddLink fill the tables, GetLinks
 * merges them, and CreateLinks walks the merged links and logs failures instead of throwing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Daltalia.DependencyInjection
{
    public class ExplicitLinksContainer
    {
        private readonly Dictionary<LifetimeManager, List<TypeDependency>> lifetimeTable = new Dictionary<LifetimeManager, List<TypeDependency>>();
        /// <summary>
        /// Inverse of lifetimeTable: each dependency maps to one manager, and
        /// RegisterLifetimeManager keeps this table in step with the forward lists.
        /// </summary>
        private readonly Dictionary<TypeDependency, LifetimeManager> lifetimeTableInv = new Dictionary<TypeDependency, LifetimeManager>(new TypeDependency.EqualityComparer());

        private readonly Dictionary<TypeDependency, List<TypeDependency>> explicitLinks = new Dictionary<TypeDependency, List<TypeDependency>>(new TypeDependency.EqualityComparer());

        /// <summary>
        /// Lazy iterator. With no recorded manager, only the dependency's own links are yielded.
        /// Otherwise the links of every dependency under the same manager are concatenated: if A
        /// and B share a manager and B links to C, GetLinks(A) yields C.
        /// </summary>
        public IEnumerable<TypeDependency> GetLinks(TypeDependency typeDependency)
        {
            LifetimeManager lifetime;
            if (!lifetimeTableInv.TryGetValue(typeDependency, out lifetime))
            {
                var linkList = GetLinksInternal(typeDependency);
                if (linkList != null)
                {
                    foreach (var link in linkList)
                    {
                        yield return link;
                    }
                }
                yield break;
            }

            var typesList = lifetimeTable[lifetime];

            foreach (var dependency in typesList)
            {
                var linkList = GetLinksInternal(dependency);
                if (linkList == null)
                    continue;
                
                foreach (var link in linkList)
                {
                    yield return link;
                }
            }
        }

        public List<TypeDependency> GetLinksInternal(TypeDependency typeDependency)
        {
            List<TypeDependency> links;
            if (explicitLinks.TryGetValue(typeDependency, out links))
            {
                return links;
            }
            return null;
        }

        public void AddLink(TypeDependency type, TypeDependency link)
        {
            List<TypeDependency> links;
            if (!explicitLinks.TryGetValue(type, out links))
            {
                links = new List<TypeDependency>();
                explicitLinks.Add(type, links);
            }
            // Duplicates are detected by Type and Name, so adding the same link twice leaves one
            // entry.
            if (links.Any(item => item.Type == link.Type && item.Name == link.Name))
            {
                return;
            }
            links.Add(link);
        }

        /// <summary>
        /// Each link is resolved through the container with obj offered as the value for
        /// typeDependency, so the linked object receives this instance rather than a new one. The
        /// log node opens only when the first link appears, which keeps objects without links out
        /// of the log.
        /// </summary>
        public void CreateLinks(Container container, object obj, TypeDependency typeDependency)
        {
            bool printLinks = false;
            foreach (var link in GetLinks(typeDependency))
            {
                if (!printLinks)
                {
                    printLinks = true;
                    if (container.Log)
                    {
                        container.Log.BeginNode("CreateLinks");
                    }                    
                }
                try
                {
                    container.Resolve(link.Type, link.Name, new ContextOverride[] { new DependecyOverride(typeDependency.Type, typeDependency.Name, obj) });
                }
                catch (Exception exeption)
                {
                    // Resolution may wrap the real failure in other exceptions, so the innermost
                    // one is unwrapped for the message, and the loop then continues with the next
                    // link.
                    while(exeption.InnerException != null)
                    {
                       exeption = exeption.InnerException;
                    }
                    Debug.LogError(string.Format(
                            "Can't create link {0}({1}) for type {2}({3})\r\n Exception: {4}, {5}\r\n{6}", 
                            link.Type.Name, 
                            link.Name,
                            typeDependency.Type.Name,
                            typeDependency.Name,
                            exeption.GetType().Name,
                            exeption.Message,
                            exeption.StackTrace));
                }
            }
            if (printLinks && container.Log != null)
            {
                container.Log.EndNode();
            }
        }

        /// <summary>
        /// Moves the dependency to the new manager by removing its first matching entry from the
        /// old manager's list before appending it. Re-registering, even with the same manager,
        /// therefore leaves exactly one entry.
        /// </summary>
        public void RegisterLifetimeManager(LifetimeManager lifetimeManager, TypeDependency typeDependency)
        {
            LifetimeManager oldManagerLifetime;
            if (lifetimeTableInv.TryGetValue(typeDependency, out oldManagerLifetime))
            {
                List<TypeDependency> dependencies;
                if (lifetimeTable.TryGetValue(oldManagerLifetime, out dependencies))
                {
                    for (int i = 0; i < dependencies.Count; i++)
                    {
                        var dependency = dependencies[i];
                        if (dependency.Name == typeDependency.Name && dependency.Type == typeDependency.Type)
                        {
                            dependencies.RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            lifetimeTableInv[typeDependency] = lifetimeManager;

            List<TypeDependency> existsTypes;
            if (!lifetimeTable.TryGetValue(lifetimeManager, out existsTypes))
            {
                existsTypes = new List<TypeDependency>();
                lifetimeTable.Add(lifetimeManager, existsTypes);
            }
            existsTypes.Add(typeDependency);
        }
    }
}
