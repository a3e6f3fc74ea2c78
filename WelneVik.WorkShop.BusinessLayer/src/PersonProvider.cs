/*
 * Abstract person operations served by one shared PersonImpl. Instance creates it on the first
 * call and returns that same object afterwards; no lock guards the creation.
 */
namespace WelneVik.WorkShop.BusinessLayer
{
    public abstract class PersonProvider
    {
        private static PersonProvider objProvider;

        public abstract bool Add(PersonInfo _info);
        public abstract bool Modify(PersonInfo _info);
        public abstract bool Delete(int _PersonId);
        public abstract PersonInfo[] Find();
        public abstract PersonInfo GetInfo(int _PersonId);
        public abstract PersonInfo[] Find(SearchCriteriaInfo _Searchinfo);

        public static PersonProvider Instance()
        {
            if (null == objProvider)
            {
                objProvider = new PersonImpl();
            }
            return objProvider;
        }
    }
}
