using System.Runtime.Serialization;

namespace Nova.Runtime.Serialization
{
    /// <summary>
    /// 创建对象存储所用的格式化器
    /// </summary>
    public static class FormatterCreator
    {
        /// <summary>
        /// 存储格式
        /// </summary>
        public enum FormatType
        {
            /// <summary>
            /// XML, carrying each object's type, so that interface-typed and generic fields load back whole
            /// </summary>
            Xml
        }

        /// <summary>
        /// 按格式创建格式化器
        /// </summary>
        /// <param name="type">存储格式</param>
        /// <returns>格式化器</returns>
        public static IFormatter CreateFormatter(FormatType type)
        {
            return new NetDataContractSerializer();
        }
    }
}
