/*
 * Imports contacts from an Excel worksheet in two steps. LoadExternalFile reads the whole sheet
 * into a DataSet over OLE DB, and Import then checks the required columns and turns each row into
 * an IContact. Subclasses supply the column definitions through GetColumns and build each contact
 * in ImportRow, reading values through those columns after Import points them at the current row.
 * Errors come back through the ref errMsg string, and Import stops at the first row that fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Entities.Import
{
    /// <summary>
    /// 导入管理
    /// </summary>
    public abstract class ImportManager
    {
        private enum ExcelEdition
        {
            Excel2003,
            Excel2007
        }
        /// <summary>
        /// The worksheet that LoadExternalFile reads; change it before loading.
        /// </summary>
        private String sheetName = "Sheet1";
        private DataSet externalData;

        /// <summary>
        /// 获取要检查的列定义
        /// </summary>
        /// <returns></returns>
        protected abstract IColumnInfo[] GetColumns();

        /// <summary>
        /// 从当前数据行中导入一条记录
        /// </summary>
        /// <returns>导入当前行得到的实体对象</returns>
        protected abstract IContact ImportRow(ref String errMsg);

        public String SheetName
        {
            get { return this.sheetName; }
            set { this.sheetName = value; }
        }

        /// <summary>
        /// 加载外部文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool LoadExternalFile(string filePath, ref String errMsg)
        {
            try
            {
                String connStr = "";
                switch (GetExcelEdition(filePath))
                {
                    case ImportManager.ExcelEdition.Excel2003:
                        // HDR=Yes and IMEX=1 are passed to the Jet and ACE Excel providers.
                        // Files that are not .xlsx get the Jet 8.0 provider.
                        connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                        break;
                    case ImportManager.ExcelEdition.Excel2007:
                        connStr = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filePath + ";Extended Properties='Excel 12.0;HDR=Yes;IMEX=1'";
                        break;
                }

                OleDbConnection olecon = new OleDbConnection(connStr);

                olecon.Open();
                // The sheet name is wrapped in brackets with any "]" doubled and "$" appended, so
                // "Sheet1" becomes [Sheet1$].
                string strSql = "SELECT * FROM  [" + this.sheetName.Replace("]", "]]") + "$]";
                OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, olecon);
                this.externalData = new DataSet();
                // Fill adds one table, which Import reads as Tables[0]; a later successful load
                // replaces the previous DataSet.
                adapter.Fill(this.externalData);
                olecon.Close();
                return true;
            }
            catch (Exception e)
            {
                errMsg = String.Format(Resources.MSG228, e.Message);
                return false;
            }
        }

        /// <summary>
        /// 执行导入动作
        /// </summary>
        /// <param name="errMsg">出错信息</param>
        /// <returns>导入当前行得到的实体对象</returns>
        public List<IContact> Import(ref String errMsg)
        {
            // Returns null both when nothing has been loaded and when a required column is
            // missing. An empty list means a sheet with no data rows.
            if (this.externalData == null) return null;

            DataTable dt = this.externalData.Tables[0];

            if (!this.ValidateColumn(this.externalData.Tables[0], ref errMsg)) return null;


            List<IContact> result = new List<IContact>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                // GetColumns runs for every row and the row is assigned to the instances it
                // returns, so ImportRow sees the current row only if GetColumns returns the same
                // instances each time.
                IColumnInfo[] columns = this.GetColumns();
                foreach (IColumnInfo column in columns)
                {
                    column.CurrentRow = row;
                }
                IContact contact = this.ImportRow(ref errMsg);
                // Success is judged by errMsg alone, so it must be null or empty on entry; a
                // non-empty value passed in makes the first row fail.
                if (String.IsNullOrEmpty(errMsg))
                {
                    result.Add(contact);
                }
                else
                {
                    // i + 1 gives a one-based row number, so a failure on the third data row
                    // reports 3. Rows already imported stay in the returned list.
                    errMsg = String.Format(Resources.MSG229, Convert.ToString(i + 1), errMsg);
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// 检查列定义
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private bool ValidateColumn(DataTable dt, ref String errMsg)
        {
            bool result = true;
            IColumnInfo[] columns = this.GetColumns();
            foreach (IColumnInfo cInfo in columns)
            {
                // Only required columns are checked, and only the first missing one is reported.
                if (cInfo.IsNecessary && !dt.Columns.Contains(cInfo.Name))
                {
                    result = false;
                    errMsg = String.Format(Resources.MSG230, cInfo.Name);
                    break;
                }
            }
            return result;
        }

        private ExcelEdition GetExcelEdition(string filePath)
        {
            ExcelEdition result = ExcelEdition.Excel2003;
            // Takes the text after the last dot. A path without a dot yields the whole path and so
            // the Excel2003 default. Case is ignored, so "List.XLSX" maps to Excel2007.
            var ext = filePath.Substring(filePath.LastIndexOf('.') + 1);
            switch (ext.ToUpper())
            {
                case "XLS":
                    result = ExcelEdition.Excel2003;
                    break;
                case "XLSX":
                    result = ExcelEdition.Excel2007;
                    break;
            }
            return result;
        }
    }
}
