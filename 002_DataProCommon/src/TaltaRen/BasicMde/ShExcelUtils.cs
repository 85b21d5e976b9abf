// DataInfoMde.cs 引用的命名空间，其中没有用到的类型
namespace BrabeLia.ShExcelUtils
{
}
