// Stand-in for the TFS client library's connection classes (namespace Microsoft.TeamFoundation.Client).
// A server is a local folder named by a file: URI; each sub-folder of it is a collection.
using Microsoft.TeamFoundation.Framework.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.TeamFoundation.Client
{
    public static class TfsTeamProjectCollectionFactory
    {
        public static TfsTeamProjectCollection GetTeamProjectCollection(Uri uri)
        {
            return new TfsTeamProjectCollection(uri);
        }
    }

    public static class TfsConfigurationServerFactory
    {
        public static TfsConfigurationServer GetConfigurationServer(Uri uri)
        {
            return new TfsConfigurationServer(uri);
        }
    }

    public abstract class TfsConnection
    {
        public Uri Uri { get; private set; }

        internal string Folder { get; private set; }

        protected TfsConnection(Uri uri)
        {
            // Only a file: URI of an existing folder answers; anything else is an unreachable server.
            if (!uri.IsFile || !Directory.Exists(uri.LocalPath))
            {
                throw new InvalidOperationException("TF31002: Unable to connect to this Team Foundation Server: " + uri);
            }
            Uri = uri;
            Folder = uri.LocalPath;
        }

        internal static string[] SubFolderNames(string folder)
        {
            return Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
    }

    public class TfsTeamProjectCollection : TfsConnection
    {
        public TfsTeamProjectCollection(Uri uri) : base(uri)
        {
        }

        /// <summary>
        /// "host\Collection", as the real client names a collection.
        /// </summary>
        public string Name
        {
            get { return (Uri.Host == "" ? "localhost" : Uri.Host) + "\\" + Path.GetFileName(Folder.TrimEnd('/', '\\')); }
        }

        public T GetService<T>()
        {
            if (typeof(T) == typeof(WorkItemStore))
            {
                return (T)(object)new WorkItemStore(this);
            }
            return default(T);
        }
    }

    public class TfsConfigurationServer : TfsConnection
    {
        public TfsConfigurationServer(Uri uri) : base(uri)
        {
        }

        /// <summary>
        /// The server's catalog root: its children are the collections.
        /// </summary>
        public CatalogNode CatalogNode
        {
            get
            {
                return new CatalogNode(SubFolderNames(Folder).Select(name => new CatalogNode(CollectionId(name))).ToList());
            }
        }

        public TfsTeamProjectCollection GetTeamProjectCollection(Guid collectionId)
        {
            string name = SubFolderNames(Folder).FirstOrDefault(n => CollectionId(n) == collectionId);
            return name == null ? null : new TfsTeamProjectCollection(new Uri(new Uri(Uri.AbsoluteUri.TrimEnd('/') + "/"), Uri.EscapeDataString(name)));
        }

        public T GetService<T>()
        {
            if (typeof(T) == typeof(IIdentityManagementService))
            {
                return (T)(object)new IdentityManagementService(Folder);
            }
            return default(T);
        }

        /// <summary>
        /// A collection's InstanceId, the same for the same folder name on every call.
        /// </summary>
        private static Guid CollectionId(string name)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name)));
            }
        }
    }
}
