/*
 * Shows a save dialog limited to .xls files and returns the chosen path, or null when the dialog
 * ends with anything other than OK.
 */
using System.Windows.Forms;

namespace 金回中控服务系统.src
{
    public class FileUtil
    {
        /// <summary>
        /// 选择导出的xls文件路径，取消时返回null
        /// </summary>
        public static string getSaveFilePath()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog.Title = "导出";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                return saveFileDialog.FileName;
            }
            return null;
        }
    }
}
