/*
 * Same shape as ProExcelDataArray: two settable, virtual object[,] grids named Heads and Content,
 * with no checks on their dimensions.
 */
namespace DataProCommon.Entities {
    public class ProExcelEntDataArray {
        private object[,] heads;
        private object[,] content;


        public virtual object[,] Heads {
            get => this.heads;
            set => this.heads = value;
        }
        public virtual object[,] Content {
            get => this.content;
            set => this.content = value;
        }
    }
}
