/*
 * Wraps one name string, set by the only constructor and changeable later through the property.
 */
namespace JalriMex.AuthorizationObject
{
    public class StandSort
    {
        private string _standSortName;

        public string StandSortName
        {
            get { return _standSortName; }
            set { _standSortName = value; }
        }

        public StandSort(string standSortName)
        {
            this._standSortName = standSortName;
        }
    }
}
