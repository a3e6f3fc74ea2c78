namespace WelneVik.WorkShop.BusinessLayer
{
    /// <summary>
    /// Single shared provider for group data, created lazily on first use.
    /// </summary>
    public abstract class GroupProvider
    {
        private static GroupProvider objProvider;

        public abstract bool Add(GroupInfo _info);
        public abstract bool Modify(GroupInfo _info);
        public abstract bool Delete(int _GroupId);
        public abstract GroupInfo[] Find();
        public abstract GroupInfo[] GetRoots();
        public abstract GroupInfo[] GetChilds(int GroupId);
        public abstract GroupInfo   GetInfo(int _GroupId);

        /// <summary>
        /// Lazy creation has no lock, so racing first calls may each build a GroupImpl.
        /// </summary>
        public static GroupProvider Instance()
        {
            if (null == objProvider)
            {
                objProvider = new GroupImpl();
            }
            return objProvider;
        }
    }
}
