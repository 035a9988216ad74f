using System.Collections;
using System.IO;
using System.Resources;

namespace Nova.Resource.Language
{
    /// <summary>
    /// 多语言工具
    /// </summary>
    public static class MultiLanguageUtils
    {
        /// <summary>
        /// 从语言资源文件更新窗体上控件的文字：键为控件名，值为文字，同名的控件都更新；未知的键忽略。文件不存在（内置中文）时不做任何事
        /// </summary>
        /// <param name="resourcesFile">.resources 文件路径</param>
        /// <param name="form">要更新的窗体或控件</param>
        public static void UpdateLanguage(string resourcesFile, System.Windows.Forms.Control form)
        {
            // A missing file leaves the built-in Chinese text in place and is not an error.
            if (!File.Exists(resourcesFile))
            {
                return;
            }
            using (ResourceReader reader = new ResourceReader(resourcesFile))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    // Find searches nested controls too, and every control with that name is
                    // updated; a key that matches no control returns an empty array and is
                    // skipped.
                    foreach (System.Windows.Forms.Control found in form.Controls.Find((string)entry.Key, true))
                    {
                        // Non-string resources such as images are skipped, so only Text changes.
                        if (entry.Value is string)
                        {
                            found.Text = (string)entry.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 读出语言资源文件中的全部文字，键转为小写；文件不存在（内置中文）时返回 null
        /// </summary>
        /// <param name="resourcesFile">.resources 文件路径</param>
        public static Hashtable GetLanguageTable(string resourcesFile)
        {
            if (!File.Exists(resourcesFile))
            {
                // Null, rather than an empty table, tells callers that no language file exists.
                return null;
            }
            Hashtable table = new Hashtable();
            using (ResourceReader reader = new ResourceReader(resourcesFile))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    // Keys are lower-cased so lookups can ignore case; two keys that differ only
                    // in case end up as one entry, and the later one read wins.
                    table[((string)entry.Key).ToLower()] = entry.Value;
                }
            }
            return table;
        }
    }
}
