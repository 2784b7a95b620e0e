using System;

namespace Norlarel.Client
{
    /// <summary>
    /// A vault file version as listed among recent files and drawings of a part.
    /// </summary>
    public class NorlarelFileInfo
    {
        public NorlarelFileInfo(int versionId, string name, string friendlyName, DateTime modified, long size)
        {
            VersionId = versionId;
            Name = name;
            FriendlyName = friendlyName;
            Modified = modified;
            Size = size;
        }

        public int VersionId { get; private set; }
        public string Name { get; private set; }
        public string FriendlyName { get; private set; }
        public DateTime Modified { get; private set; }
        public long Size { get; private set; }

        /// <summary>
        /// Who has the file checked out; null when nobody has.
        /// </summary>
        public NorlarelCheckoutInfo CheckoutInfo { get; set; }

        public class NorlarelCheckoutInfo
        {
            public NorlarelCheckoutInfo(int personId, string loginName, bool isCurrentUser)
            {
                PersonId = personId;
                LoginName = loginName;
                IsCurrentUser = isCurrentUser;
            }

            public int PersonId { get; private set; }
            public string LoginName { get; private set; }
            public bool IsCurrentUser { get; private set; }
        }
    }
}
