/*
 * Chooses a font family and point size from a culture string and passes the new font, the control
 * and the scale mode to FontAdjuster.UpdateCtrlFont. The two Chinese cultures use their own family
 * at FontSize; every other listed culture uses Arial at ArialFontSize.
 */
using Nova.Drawing;
using System.Windows.Forms;
using System.Drawing;

namespace Nova.DrataVik.TC
{
    public class FontStyle
    {
        /// <summary>
        /// Point size used only by the "zh-CN" and "zh-CHT" branches.
        /// </summary>
        public static readonly float FontSize = 9.0f;
        public static readonly float ArialFontSize = 8.0f;
        public static readonly string EN_FontType = "Arial";
        public static readonly string RU_FontType = "Arial";
        public static readonly string ES_FontType = "Arial";
        public static readonly string PT_FontType = "Arial";
        public static readonly string zhCN_FontType = "宋体";
        public static readonly string zhCHT_FontType = "宋体";

        /// <summary>
        /// Matching is exact and case-sensitive, so "en-US", "EN" or null fall to default and leave
        /// the control unchanged.
        /// </summary>
        public static void FontChange(string strTmpCulture, System.Windows.Forms.Control ctrl, AutoScaleMode autoScaleMode)
        {
            // Each matched branch builds a new Font instance; on default it stays null and no
            // update call is made.
            Font font =null;
            switch (strTmpCulture)
            {
                case "en":
                    font = new Font(EN_FontType, ArialFontSize);
                    FontAdjuster.UpdateCtrlFont(ctrl, font, autoScaleMode);
                    break;
                case "zh-CN":
                    // For example, "zh-CN" gives zhCN_FontType at 9 points rather than 8.
                    font = new Font(zhCN_FontType, FontSize);
                    FontAdjuster.UpdateCtrlFont(ctrl, font, autoScaleMode);
                    break;
                case "es":
                    font = new Font(ES_FontType, ArialFontSize);
                    FontAdjuster.UpdateCtrlFont(ctrl, font, autoScaleMode);
                    break;
                case "pt":
                    font = new Font(PT_FontType, ArialFontSize);
                    FontAdjuster.UpdateCtrlFont(ctrl, font, autoScaleMode);
                    break;
                case "ru":
                     font = new Font(RU_FontType, ArialFontSize);
                    FontAdjuster.UpdateCtrlFont(ctrl, font, autoScaleMode);
                    break;
                case "zh-CHT":
                    font = new Font(zhCHT_FontType, FontSize);
                    FontAdjuster.UpdateCtrlFont(ctrl, font, autoScaleMode);
                    break;
                default:
                    break;
            }
        }
    }
}
