/*
 * Four independent row and column bounds describing a rectangular block, exposed as virtual
 * properties so a subclass can override them. Nothing ties start to end, so a range with endRow
 * below startRow is accepted as is.
 */
namespace DataProCommon
{
    public class DataRange 
    {
        private int _startRow;
        public virtual int startRow
        {
               get{return this._startRow;}
               set{this._startRow=value;}
        }
        private int _startCol;
        public virtual int startCol
        {
               get{return this._startCol;}
               set{this._startCol=value;}
        }
        private int _endRow;
        public virtual int endRow
        {
               get{return this._endRow;}
               set{this._endRow=value;}
        }
        private int _endCol;
        public virtual int endCol
        {
               get{return this._endCol;}
               set{this._endCol=value;}
        }
    }
}
