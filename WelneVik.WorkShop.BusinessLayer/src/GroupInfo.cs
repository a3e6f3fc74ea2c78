/*
 * Holds one group row: its id, its name and its parent id, where zero or less marks a root group.
 */
namespace WelneVik.WorkShop.BusinessLayer
{
    public class GroupInfo
    {
        private int _AutoId;
        private string _Name;
        private int _ParentGroup;

    public int AutoId { get { return _AutoId; } set {_AutoId = value; } }
    public string Name { get { return _Name; } set {_Name = value; } }
    public int ParentGroup { get { return _ParentGroup; } set {_ParentGroup = value; } }
    }
}
