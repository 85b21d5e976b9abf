/*
 * A flat group record holding groupId, a display name and parentId. It keeps no child list, so any
 * hierarchy comes only from matching parentId values against other records' groupId.
 */
namespace DataProCommon
{
    public class MyGroupTree
    {
        private string _parentId;
        private string _groupId;
        private string _groupName;

        public string parentId
        {
            get => _parentId;
            set => _parentId = value;
        }

        public string groupId
        {
            get => _groupId;
            set => _groupId = value;
        }

        public string groupName
        {
            get => _groupName;
            set => _groupName = value;
        }
    }
}
