using System.Collections;
using System.Resources;
using System.Windows.Forms;

namespace Nova.Resource.Language
{
    /// <summary>
    /// 多语言工具
    /// </summary>
    public static class MultiLanguageUtils
    {
        /// <summary>
        /// 从语言资源文件更新窗体上控件的文字：键为控件名，值为文字；未知的键忽略
        /// </summary>
        /// <param name="resourcesFile">.resources 文件路径</param>
        /// <param name="form">要更新的窗体或控件</param>
        public static void UpdateLanguage(string resourcesFile, System.Windows.Forms.Control form)
        {
            using (ResourceReader reader = new ResourceReader(resourcesFile))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    System.Windows.Forms.Control[] found = form.Controls.Find((string)entry.Key, true);
                    if (found.Length > 0 && entry.Value is string)
                    {
                        found[0].Text = (string)entry.Value;
                    }
                }
            }
        }
    }
}
