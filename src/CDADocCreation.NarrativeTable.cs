/*
 * Builds the parts of a narrative table as StrucDoc objects: header sections from a column-name
 * array or a DataTable, a body from DataTable cells, and a text block that wraps any item array.
 * Each method allocates fresh arrays and objects, fills them cell by cell and returns them, and no
 * state is shared between calls. The caller combines the head, body and text pieces.
 */
using System;

namespace CCD
{
    public partial class CDADocCreation
    {
        /// <summary>
        /// Data rows 0 to Totalcount - 2 are read, so dtData needs at least Totalcount - 1 rows and
        /// NoofRows columns. A Totalcount of 1 gives an empty row array and leaves the tbody slot
        /// null.
        /// </summary>
        public StrucDocTbody[] CreateStructDocBody_Th(int NoofRows, int NoOfColumns, System.Data.DataTable dtData, string IDName,int Totalcount)
        {
            StrucDocTbody[] objStrucDocTbody = new StrucDocTbody[1];
            StrucDocTr[] objStrucDocTr = null;
            string[] strArrval = new string[1];

            // NoofRows rows for each data row j, all kept in the one row array of the tbody.
            objStrucDocTr = new StrucDocTr[NoofRows * (Totalcount - 1)];

            int j = 0, k = 0, l = 0;

            for (j = 0; j < Totalcount-1; j++)
            {
                StrucDocTr[] objTr1 = new StrucDocTr[NoOfColumns];

                for (k = 0; k < NoofRows; k++)
                {
                    StrucDocTd[] objStrucDocTd = new StrucDocTd[2];
                    // The tbody is recreated on each k pass, so the one returned comes from the
                    // last pass and holds the whole shared row array.
                    objStrucDocTbody[0] = new StrucDocTbody();
                    objStrucDocTr[j * NoofRows + k] = new StrucDocTr();

                    for (l = 1; l < 5; l++)
                    {
                        // objTr1 has NoOfColumns slots and l reaches 4, so a NoOfColumns below 5
                        // throws here.
                        objTr1[l] = new StrucDocTr();
                        // Both cells are recreated on each l pass, so a row keeps the cells from
                        // l = 4.
                        objStrucDocTd[0] = new StrucDocTd();
                        objStrucDocTd[1] = new StrucDocTd();
                        {
                            // The value does not depend on l: it is always cell j, k of the table.
                            strArrval = new string[1] { dtData.Rows[j][k].ToString() };
                            objStrucDocTd[0].Text = new string[1] { dtData.Columns[l].ColumnName };
                            // In the kept l = 4 cells, the label is the name of dtData column 4
                            // and the ID is IDName followed by 5.
                            objStrucDocTd[1].ID = IDName + Convert.ToString(l + 1);
                            objStrucDocTd[1].Text = strArrval;

                        }
                        objStrucDocTr[j * NoofRows + k].Items = objStrucDocTd;
                       
                    }
                }
                // The same array is assigned on each j pass, and by the end it holds all NoofRows
                // * (Totalcount - 1) rows.
                objStrucDocTbody[0].tr = objStrucDocTr;
            }

            return objStrucDocTbody;
        }

        /// <summary>
        /// Each of the NoofRows rows gets the same NoOfColumns td cells, one per columnNames entry,
        /// so columnNames needs at least NoOfColumns entries.
        /// </summary>
        public StrucDocThead CreateStructDocHead(int NoofRows, int NoOfColumns, string[] columnNames)
        {
            StrucDocThead objStrucDocThead = new StrucDocThead();
            StrucDocTr[] objStrucDocTr = null;

            objStrucDocTr = new StrucDocTr[NoofRows];

            for (int k = 0; k < NoofRows; k++)
            {
                objStrucDocTr[k] = new StrucDocTr();

                StrucDocTd[] objStrucDocTd = new StrucDocTd[NoOfColumns];

                for (int l = 0; l < NoOfColumns; l++)
                {
                    objStrucDocTd[l] = new StrucDocTd();
                    string[] strArray = new string[1];
                    strArray[0] = columnNames[l].ToString();
                    objStrucDocTd[l].Text = strArray;
                }
                objStrucDocTr[k].Items = objStrucDocTd;
            }
            objStrucDocThead.tr = objStrucDocTr;
            return objStrucDocThead;
        }

        /// <summary>
        /// Uses the same layout as CreateStructDocHead but builds th cells instead of td cells.
        /// </summary>
        public StrucDocThead CreateStructDocCommonHead(int NoofRows, int NoOfColumns, string[] columnNames)
        {
            StrucDocThead objStrucDocThead = new StrucDocThead();
            StrucDocTr[] objStrucDocTr = null;

            objStrucDocTr = new StrucDocTr[NoofRows];

            for (int k = 0; k < NoofRows; k++)
            {
                objStrucDocTr[k] = new StrucDocTr();

                StrucDocTh[] objStrucDocTd = new StrucDocTh[NoOfColumns];

                for (int l = 0; l < NoOfColumns; l++)
                {
                    objStrucDocTd[l] = new StrucDocTh();
                    string[] strArray = new string[1];
                    // A null columnNames still yields cells, each with a one-element Text array
                    // holding null.
                    if (columnNames != null)
                    {
                        strArray[0] = columnNames[l].ToString();
                    }
                   
                    objStrucDocTd[l].Text = strArray;
                }
                objStrucDocTr[k].Items = objStrucDocTd;
            }
            objStrucDocThead.tr = objStrucDocTr;
            return objStrucDocThead;
        }

        /// <summary>
        /// Row k's header pair is columnNames[0] and the Vitals column of dtData row k, so dtData
        /// needs NoofRows rows and a Vitals column.
        /// </summary>
        public StrucDocThead CreateStructDocHead_TH(int NoofRows, int NoOfColumns, string[] columnNames,System.Data.DataTable dtData)
        {
            StrucDocThead objStrucDocThead = new StrucDocThead();
            StrucDocTr[] objStrucDocTr = null;

            objStrucDocTr = new StrucDocTr[NoofRows];
            
            for (int k = 0; k < NoofRows; k++)
            {
                objStrucDocTr[k] = new StrucDocTr();

                // Only slots 0 and 1 are filled. For NoofRows 3 the array has 6 slots, and slots 2
                // to 5 stay null.
                StrucDocTh[] objStrucDocTd = new StrucDocTh[NoofRows*2];
                string[] strArray;
                string[] strArray1;
                // Each l pass rebuilds the same two cells, so the row keeps the cells from the
                // last pass.
                for (int l = 0; l < NoofRows; l++)
                {
                    objStrucDocTd[0] = new StrucDocTh();
                    objStrucDocTd[1] = new StrucDocTh();

                      strArray = new string[1];
                      // The second cell's Text has two slots, and only the first gets the Vitals
                      // value.
                      strArray1 = new string[2];
                    strArray[0] = columnNames[0].ToString();
                    strArray1[0] = dtData.Rows[k]["Vitals"].ToString();

                    objStrucDocTd[0].Text = strArray;
                    objStrucDocTd[1].Text = strArray1;
                }
                objStrucDocTr[k].Items = objStrucDocTd;
            }
            objStrucDocThead.tr = objStrucDocTr;
            return objStrucDocThead;
        }
    

        public StrucDocText CreateTextTable(object[] obj)
        {
            StrucDocText objStrucDocText = new StrucDocText();
            // A null obj leaves Items unset rather than empty.
            if (obj != null)
                objStrucDocText.Items = obj;
            return objStrucDocText;
        }
       
    }
}
