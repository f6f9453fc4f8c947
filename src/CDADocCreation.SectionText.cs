/*
 * Builds the narrative text block for one section of a structured clinical document from that
 * section's query rows. One switch on the section value either passes the rows to CreateText as a
 * table, with a heading array and column count chosen per case, or builds a one-item placeholder
 * message when the rows are null or empty. UDI, Procedures, Planofcare, MEdication, Allergies,
 * Results and Immunization can instead fill an empty section through CreateTableofFreeText. They
 * do so only when the shared FreeText.prt_FreeText switch and that section's own flag, such as
 * ISUDI, are both true. Problems, MEdication, Allergies and Immunization also read an isNKP column
 * and show a "no known" message when any row carries it. The Vitals heading depends on the shared
 * CDACommon.Prt_Age value, and HealthConcerns also depends on dtFull.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using CCD.DAL;
using static CCD.CDACommon;
using System.Data;
using System.Web;
namespace CCD
{


    public partial class CDADocCreation
    {
        #region Methods

        /// <summary>
        /// Builds the narrative block for one section. Dt holds the section rows, and most sections
        /// render it as a table through CreateText. When Dt is null or has no rows, the result is a
        /// single StrucDocContent with a "none" message. Purpose is the only section that ignores
        /// Dt and writes SummaryPurpose straight into Text. A SectionName with no case here returns
        /// an empty StrucDocText, with neither Items nor Text set.
        /// </summary>
        public StrucDocText CreateTextOnSectionName(SectionName objSectionName, DataTable Dt, DataTable dtFull, string SummaryPurpose, CDAApIMethods objAPI)
        {
            // Message branches only set Items on this instance, and Purpose only sets Text. When a
            // branch calls CreateText, the returned object replaces this one, so this instance is
            // dropped and nothing on it carries over.
            StrucDocText objDoc = new StrucDocText();

            // Almost every case has the same shape: null Dt and empty Dt each give a message, and
            // rows give a table. The cases differ in heading text, column count, message wording,
            // and whether an isNKP check or a free-text fallback is tried. Purpose and
            // HealthConcerns break this pattern.
            switch (objSectionName)
            {
                // Assessments has no free-text fallback and no isNKP check. Both the null path and
                // the empty path end with the same "No Assessment" message.
                case SectionName.Assessments:
                    if (Dt != null)
                    {
                        // Rows.Count is read only after the null check above, so a null Dt never
                        // reaches this line.
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "Assessment", "Date" };
                            // The second argument is the column count. It must equal the heading
                            // length (2 here) and the number of columns CreateText reads from each
                            // row of Dt.
                            objDoc = CreateText(Dt.Rows.Count, 2, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // A message result is one StrucDocContent whose Text array holds a
                            // single string, set as the only element of Items. Every "none" branch
                            // below builds this same two-level shape.
                            var con = new StrucDocContent();
                            string[] conText = { "No Assessment" };
                            con.Text = conText;
                            object[] objItemList = { con };
                            // Items takes an object array here, so the content object is wrapped
                            // in a one-element object[] rather than assigned directly.
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        // The null-Dt branch builds its own message object with the same text. The
                        // two branches share no instances, so editing the wording in one leaves
                        // the other unchanged.
                        var con = new StrucDocContent();
                        string[] conText = { "No Assessment" };
                        con.Text = conText;
                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }
                    break;

                // LabTest builds a three-column table. It has no free-text fallback, unlike
                // Results further down, whose fallback is gated on IsLab.
                case SectionName.LabTest:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "Lab Test", "Date", "Chart Date" };
                            // The column count of 3 must match the three headings and the columns
                            // of Dt.
                            objDoc = CreateText(Dt.Rows.Count, 3, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // This content object is used only for the empty-table case. The
                            // null-Dt branch below builds its own object with different wording.
                            var con = new StrucDocContent();
                            // The empty-table message and the null-Dt message differ here ("No Lab
                            // Tests Information" against "No Lab Test"). Changing one does not
                            // change the other.
                            string[] conText = { "No Lab Tests Information" };
                            con.Text = conText;
                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Lab Test" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }
                    break;

                // Both "none" paths for DiagImgReport use "No Information" without a trailing
                // period. UDI's null path, MentalStatus, Goals and HealthConcerns use "No
                // Information." with a period.
                case SectionName.DiagImgReport:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "Diagnostic Imaging Narrative" };
                            // This is a single-column table: each row of Dt is one narrative
                            // entry.
                            objDoc = CreateText(Dt.Rows.Count, 1, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // An empty diagnostic-imaging table and a null Dt give identical
                            // output, so a caller cannot tell from the result which case happened.
                            var con = new StrucDocContent();
                            string[] conText = { "No Information" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Information" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }
                    break;

                // UDI is the first section here with a free-text fallback, gated on ISUDI. The
                // fallback is tried only when there are no rows. A populated Dt always produces
                // the four-column table and ignores free text.
                case SectionName.UDI:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            // Order matters: UDI first, then device code, description and
                            // assigning authority. Dt must supply its columns in this same order.
                            string[] heading = { "UDI", "Device Code(Snomed)", "Device Description", "Assigning Authority" };
                            // The count of four columns must track the four headings, including
                            // the assigning authority column.
                            objDoc = CreateText(Dt.Rows.Count, 4, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // This placeholder is set before the fallback check. When either flag
                            // is false, this message is the final result for an empty UDI table.
                            var con = new StrucDocContent();
                            string[] conText = { "No Implanted devices." };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;

                            // Free-text fallback for an empty UDI table. It only runs when the
                            // global FreeText.prt_FreeText switch and the per-section ISUDI flag
                            // are both set. CreateTableofFreeText receives a one-element array
                            // holding a fresh table and returns the items that replace the "none"
                            // message.
                            if (FreeText.prt_FreeText && ISUDI)
                            {
                                // A new one-element array holding a new empty table is built on
                                // every attempt, so separate calls never share a table instance.
                                StrucDocTable[] objTable = new StrucDocTable[1];
                                objTable[0] = new StrucDocTable();
                                objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                                // When the free-text lookup yields nothing, its first item is
                                // null, and the "No Implanted devices." message is put back. Items
                                // must not be left with a null first element.
                                if (objDoc.Items[0] == null)
                                {
                                    // This branch builds a fresh StrucDocContent with the same
                                    // text instead of reusing objItemList. The one-item shape and
                                    // the message match what was set before the fallback.
                                    var Con = new StrucDocContent();
                                    string[] Text = { "No Implanted devices." };
                                    Con.Text = Text;
                                    object[] ItemLst = { Con };
                                    objDoc.Items = ItemLst;
                                }

                            }
                        }

                    }
                    else
                    {
                        // Here objItemList stays in scope so the exact same array can be put back
                        // if the free-text lookup comes back empty.
                        var con = new StrucDocContent();
                        string[] conText = { "No Information." };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;

                        // In the null-Dt path, the "No Information." message is put back when the
                        // free-text lookup yields nothing. The message text here differs from the
                        // empty-table path ("No Information." instead of "No Implanted devices.").
                        if (FreeText.prt_FreeText && ISUDI)
                        {
                            StrucDocTable[] objTable = new StrucDocTable[1];
                            objTable[0] = new StrucDocTable();
                            objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                            if (objDoc.Items[0] == null)
                            {
                                // This is the same array instance that was assigned before
                                // CreateTableofFreeText ran, so Items again holds the "No
                                // Information." content.
                                objDoc.Items = objItemList;
                            }
                        }
                    }
                    break;
                // FutureScheduledTest builds a two-column table with the date first and the detail
                // second. It has no free-text fallback.
                case SectionName.FutureScheduledTest:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "Date", "Detail" };
                            // The count of 2 matches the two headings above. Both the heading
                            // array and Dt must keep date before detail.
                            objDoc = CreateText(Dt.Rows.Count, 2, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // The empty and null cases share the "No Future scheduled tests"
                            // wording, but each builds its own content object.
                            var con = new StrucDocContent();
                            string[] conText = { "No Future scheduled tests" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Future scheduled tests" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }
                    break;
                // DiagnosticTest builds a three-column table: test, date, status. Both empty paths
                // show "No Diagnostic Test", and there is no fallback.
                case SectionName.DiagnosticTest:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "TestName", "Date", "Status" };
                            // The count of 3 must stay in step with the three headings just above
                            // and with the columns of Dt.
                            objDoc = CreateText(Dt.Rows.Count, 3, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            var con = new StrucDocContent();
                            string[] conText = { "No Diagnostic Test" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Diagnostic Test" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }
                    break;
                // Instructions and PatDecAids below both use a two-column layout with the date in
                // the second position, and neither has a fallback.
                case SectionName.Instructions:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "Clinical Instructions", "Date" };
                            // The two headings and the count of 2 must change together if a column
                            // is added to the instructions query.
                            objDoc = CreateText(Dt.Rows.Count, 2, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            var con = new StrucDocContent();
                            string[] conText = { "No Clinical Instructions" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Clinical Instructions" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }
                    break;
                // PatDecAids has the same two-column, message-only shape as Instructions. Only the
                // heading and the "No Patient Decision Aids" text differ.
                case SectionName.PatDecAids:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "PatientDecAids", "Date" };
                            // The date sits in the second column, matching the heading order
                            // "PatientDecAids", "Date".
                            objDoc = CreateText(Dt.Rows.Count, 2, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            var con = new StrucDocContent();
                            string[] conText = { "No Patient Decision Aids" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Patient Decision Aids" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }
                    break;

                // Procedures gets the free-text fallback, gated on IsProcedures, in both the
                // empty-table and null-Dt paths. A table with rows never consults free text.
                case SectionName.Procedures:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            // The column order here is date first, then description, code and
                            // status. Dt must supply the columns in this order.
                            string[] heading = { "Date", "Description", "Snomed Code", "Status" };
                            // The count of 4 matches the four headings, and their date-first order
                            // must match Dt's column order.
                            objDoc = CreateText(Dt.Rows.Count, 4, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // Empty-table placeholder. It stays in Items unless the fallback below
                            // runs and returns a non-null first item.
                            var con = new StrucDocContent();
                            string[] conText = { "No Procedure information" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;

                            // Both the global switch and IsProcedures must be true. If either is
                            // false, "No Procedure information" is the final result for this
                            // branch.
                            if (FreeText.prt_FreeText && IsProcedures)
                            {
                                StrucDocTable[] objTable = new StrucDocTable[1];
                                objTable[0] = new StrucDocTable();
                                // If free text exists for procedures, it takes the place of the
                                // "No Procedure information" message. If the first returned item
                                // is null, the message array objItemList is restored.
                                objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                                if (objDoc.Items[0] == null)
                                {
                                    objDoc.Items = objItemList;
                                }
                            }
                        }

                    }
                    else
                    {
                        // The null-Dt placeholder uses the same "No Procedure information" wording
                        // as the empty-table branch.
                        var con = new StrucDocContent();
                        string[] conText = { "No Procedure information" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;

                        // The null-Dt path repeats the empty-table fallback exactly, with the same
                        // flags and the same restored message, so the two paths give identical
                        // output.
                        if (FreeText.prt_FreeText && IsProcedures)
                        {
                            StrucDocTable[] objTable = new StrucDocTable[1];
                            objTable[0] = new StrucDocTable();
                            objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                            if (objDoc.Items[0] == null)
                            {
                                objDoc.Items = objItemList;
                            }
                        }
                    }
                    break;

                // Planofcare gates its fallback on IsPlanofCare. Its table has two columns,
                // planned activity first and planned date second.
                case SectionName.Planofcare:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "Planned Activity", "Planned Date" };
                            // The count of 2 must match the two headings and the columns Dt
                            // supplies.
                            objDoc = CreateText(Dt.Rows.Count, 2, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // "No Plan of Care" is used in both the empty and null branches and is
                            // restored by either fallback when it finds nothing.
                            var con = new StrucDocContent();
                            string[] conText = { "No Plan of Care" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;

                            // As in the null-Dt path below, the "No Plan of Care" message is put
                            // back when the free-text lookup yields nothing.
                            if (FreeText.prt_FreeText && IsPlanofCare)
                            {
                                StrucDocTable[] objTable = new StrucDocTable[1];
                                objTable[0] = new StrucDocTable();
                                objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                                if (objDoc.Items[0] == null)
                                {
                                    objDoc.Items = objItemList;
                                }
                            }
                        }

                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Plan of Care" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;

                        if (FreeText.prt_FreeText && IsPlanofCare)
                        {
                            StrucDocTable[] objTable = new StrucDocTable[1];
                            objTable[0] = new StrucDocTable();
                            // If no free text is found, the first item is null, and the "No Plan
                            // of Care" message is put back.
                            objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                            if (objDoc.Items[0] == null)
                            {
                                objDoc.Items = objItemList;
                            }
                        }
                    }
                    break;
                // ChiefComplaint has no fallback and no isNKP check. It shows "No Chief Complaint"
                // whether Dt is null or empty.
                case SectionName.ChiefComplaint:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "Date", "Reason" };
                            // Two columns with the date first and the reason second. Dt must
                            // follow that order.
                            objDoc = CreateText(Dt.Rows.Count, 2, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);

                        }
                        else
                        {
                            var con = new StrucDocContent();
                            string[] conText = { "No Chief Complaint" };
                            con.Text = conText;
                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Chief Complaint" };
                        con.Text = conText;
                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }
                    break;

                // Problems has three outcomes. A null or empty Dt gives "No Problems Found", a
                // flagged row gives "No known Problems", and otherwise the six-column table is
                // built. Problems has no free-text fallback.
                case SectionName.Problems:
                    if (Dt != null)
                    {
                        // The flag is local to this call and starts false. Inside the loop it only
                        // ever moves from false to true.
                        bool isNKP = false;
                        if (Dt.Rows.Count > 0)
                        {
                            // There are six headings, matching the count of 6 passed to CreateText
                            // below.
                            string[] heading = { "Snomed Code", "Problem", "ICD10 Code", "Start Date", "End Date", "Status" };

                            // One row flagged isNKP is enough to replace the whole problem table
                            // with the "No known Problems" message, even if other rows hold real
                            // problems. The check is a string comparison against "True", which is
                            // what bool.ToString gives for a true boolean column. Dt must have an
                            // isNKP column, or the indexer throws.
                            for (int i = 0; i < Dt.Rows.Count; i++)
                            {
                                // For example, with isNKP cells False, True, False, the second row
                                // sets the flag and the third leaves it true, so the table is
                                // skipped. A DBNull cell gives an empty string and never matches.
                                // The comparison is case-sensitive, so "true" does not match.
                                if (Dt.Rows[i]["isNKP"].ToString() == "True")
                                    isNKP = true;
                            }

                            // With the flag set, CreateText is never called, so none of the
                            // problem rows appear in the narrative, even unflagged ones.
                            if (isNKP)
                            {
                                var con = new StrucDocContent();
                                string[] conText = { "No known Problems" };
                                con.Text = conText;

                                object[] objItemList = { con };
                                objDoc.Items = objItemList;
                            }
                            else
                            {
                                // The full problem table is built only when no row carries the
                                // isNKP flag.
                                objDoc = CreateText(Dt.Rows.Count, 6, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                            }

                        }
                        else
                        {
                            // "No Problems Found" marks the no-rows case and is different from the
                            // "No known Problems" wording used when a flagged row exists.
                            var con = new StrucDocContent();
                            string[] conText = { "No Problems Found" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Problems Found" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }
                    break;

                // MEdication has both the isNKP check and a free-text fallback gated on
                // IsMedication. The fallback is tried only in the no-rows and null-Dt branches.
                case SectionName.MEdication:
                    if (Dt != null)
                    {
                        // Like the flag in Problems, this one is local to the call and only
                        // becomes true inside the row loop.
                        bool isNKMed = false;
                        if (Dt.Rows.Count > 0)
                        {
                            // There are nine medication columns; the count of 9 passed below must
                            // stay equal to the length of this array.
                            string[] heading = { "RxNorm Code", "Generic Name", "Brand Name", "Dose", "Route", "Dose Form", "Signature", "Start Date", "End Date" };
                            // The same isNKP column marks "no known medication". A single flagged
                            // row suppresses the full medication table.
                            for (int i = 0; i < Dt.Rows.Count; i++)
                            {
                                // The loop reads every row even after a match. The outcome is
                                // unchanged because the flag never returns to false.
                                if (Dt.Rows[i]["isNKP"].ToString() == "True")
                                    isNKMed = true;
                            }

                            // With the flag set, the medication table is not built at all. "No
                            // known medication" becomes the whole narrative, and free text is not
                            // tried.
                            if (isNKMed)
                            {
                                var con = new StrucDocContent();
                                string[] conText = { "No known medication" };
                                con.Text = conText;

                                object[] objItemList = { con };
                                objDoc.Items = objItemList;
                            }
                            else
                            {
                                objDoc = CreateText(Dt.Rows.Count, 9, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                            }

                        }
                        else
                        {
                            // "No Medications" covers the no-rows case. "No known medication"
                            // appears only when rows exist and one of them is flagged.
                            var con = new StrucDocContent();
                            string[] conText = { "No Medications" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;

                            // The medication free-text fallback applies only when there are no
                            // rows. When rows are all "known none", the isNKP message is used
                            // instead, and free text is not consulted.
                            if (FreeText.prt_FreeText && IsMedication)
                            {
                                StrucDocTable[] objTable = new StrucDocTable[1];
                                objTable[0] = new StrucDocTable();
                                objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                                if (objDoc.Items[0] == null)
                                {
                                    objDoc.Items = objItemList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The null-Dt placeholder matches the empty-table wording, and the same
                        // IsMedication fallback follows.
                        var con = new StrucDocContent();
                        string[] conText = { "No Medications" };
                        con.Text = conText;

                        object[] objItemList = { con };

                        objDoc.Items = objItemList;

                        // The gating and restore logic repeat the empty-table branch exactly, so
                        // null and empty Dt behave the same.
                        if (FreeText.prt_FreeText && IsMedication)
                        {
                            StrucDocTable[] objTable = new StrucDocTable[1];
                            objTable[0] = new StrucDocTable();
                            objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                            if (objDoc.Items[0] == null)
                            {
                                objDoc.Items = objItemList;
                            }
                        }
                    }
                    break;

                // Allergies follows the MEdication pattern: isNKP suppression when rows exist, and
                // free text gated on IsAllergy only when they do not.
                case SectionName.Allergies:
                    if (Dt != null)
                    {
                        // This local flag starts false for each call. One "True" isNKP cell is
                        // enough to set it.
                        bool isNKDA = false;
                        if (Dt.Rows.Count > 0)
                        {
                            // This heading list includes "isNKP" and "Snomedct", and the count
                            // passed is 10. The table therefore has a column for each, and their
                            // order must match the columns of Dt.
                            string[] heading = { "SNOMED Allergy Type Code", "Medication/Agent Allergy", "RxNorm Code", "Reaction", "Start Date", "End Date", "Status", "Severity", "isNKP", "Snomedct" };

                            // A single row with isNKP "True" replaces the allergy table with "No
                            // Known Allergies.".
                            for (int i = 0; i < Dt.Rows.Count; i++)
                            {
                                // The check is an exact string match, as in Problems. Allergy rows
                                // whose isNKP cell is empty or DBNull leave the flag false.
                                if (Dt.Rows[i]["isNKP"].ToString() == "True")
                                    isNKDA = true;
                            }

                            // With the flag set, the ten-column allergy table is skipped
                            // completely, whatever the other rows contain.
                            if (isNKDA)
                            {
                                var con = new StrucDocContent();
                                string[] conText = { "No Known Allergies." };
                                con.Text = conText;

                                object[] objItemList = { con };
                                objDoc.Items = objItemList;
                            }
                            else
                            {
                                // The allergy table uses 10 columns, one per heading, including
                                // the isNKP and Snomedct columns.
                                objDoc = CreateText(Dt.Rows.Count, 10, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                            }

                        }
                        else
                        {
                            // Empty-table message. The null-Dt branch below uses the same text,
                            // and both can be replaced by free text.
                            var con = new StrucDocContent();
                            string[] conText = { "No allergies or drug sensitivities." };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;

                            // The allergy free text only replaces the "none" message when
                            // CreateTableofFreeText returns a non-null first item.
                            if (FreeText.prt_FreeText && IsAllergy)
                            {
                                StrucDocTable[] objTable = new StrucDocTable[1];
                                objTable[0] = new StrucDocTable();
                                objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                                if (objDoc.Items[0] == null)
                                {
                                    objDoc.Items = objItemList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The null-Dt placeholder for allergies has the same wording as the
                        // empty-table case.
                        var con = new StrucDocContent();
                        string[] conText = { "No allergies or drug sensitivities." };
                        con.Text = conText;

                        object[] objItemList = { con };

                        objDoc.Items = objItemList;

                        // This is the same fallback as the empty-table branch, with the same flag
                        // pair and the same message restored when nothing is found.
                        if (FreeText.prt_FreeText && IsAllergy)
                        {
                            StrucDocTable[] objTable = new StrucDocTable[1];
                            objTable[0] = new StrucDocTable();
                            objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                            if (objDoc.Items[0] == null)
                            {
                                objDoc.Items = objItemList;
                            }
                        }

                    }
                    break;

                // Purpose never reads Dt, dtFull or objAPI. Items stays unset, and no "none"
                // message replaces an empty or null SummaryPurpose.
                case SectionName.Purpose:
                    // The purpose text goes into Text, not Items. A null SummaryPurpose yields a
                    // one-element array holding null.
                    string[] conStrText = { SummaryPurpose };
                    objDoc.Text = conStrText;
                    break;

                // Results has no isNKP check. Any row count above zero produces the six-column
                // table, and only an empty or null Dt can reach the IsLab fallback.
                case SectionName.Results:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            // There are six result columns, so the count passed is 6.
                            string[] heading = { "Loinc Code", "Name", "Associated Procedure", "Actual Result", "Date", "Location Detail" };
                            // The count of 6 must stay equal to the six headings above and to Dt's
                            // column order.
                            objDoc = CreateText(Dt.Rows.Count, 6, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // The "No Lab Results Information" wording differs from the LabTest
                            // messages, so each section's placeholder is edited separately.
                            var con = new StrucDocContent();
                            string[] conText = { "No Lab Results Information" };
                            con.Text = conText;
                            object[] objItemList = { con };
                            objDoc.Items = objItemList;

                            // When there are no result rows and IsLab is set, free text may fill
                            // the Results section. A null first item restores the "No Lab Results
                            // Information" message.
                            if (FreeText.prt_FreeText && IsLab)
                            {
                                StrucDocTable[] objTable = new StrucDocTable[1];
                                objTable[0] = new StrucDocTable();
                                objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                                if (objDoc.Items[0] == null)
                                {
                                    objDoc.Items = objItemList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The null-Dt branch builds the same Results placeholder and then tries
                        // the same IsLab fallback.
                        var con = new StrucDocContent();
                        string[] conText = { "No Lab Results Information" };
                        con.Text = conText;
                        object[] objItemList = { con };
                        objDoc.Items = objItemList;

                        // Free text replaces the message only when both switches are true and the
                        // first returned item is non-null.
                        if (FreeText.prt_FreeText && IsLab)
                        {
                            StrucDocTable[] objTable = new StrucDocTable[1];
                            objTable[0] = new StrucDocTable();
                            objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                            if (objDoc.Items[0] == null)
                            {
                                objDoc.Items = objItemList;
                            }
                        }
                    }
                    break;

                // Vitals has no free-text fallback and no isNKP check. The only dynamic part is
                // the fourth heading.
                case SectionName.Vitals:
                    if (Dt != null)
                    {
                        // For the fourth heading, a Prt_Age of "35" converts to 35, which is above
                        // 20, so the column reads "BMI". A value of "12" gives "BMI Percentile".
                        // The conversion runs only on this path, where Dt has rows.
                        if (Dt.Rows.Count > 0)
                        {
                            // The fourth heading depends on CDACommon.Prt_Age. Above 20 it reads
                            // "BMI", and at 20 or below, or at exactly 20, it reads "BMI
                            // Percentile". Convert.ToInt32 throws if Prt_Age is not numeric; a
                            // null Prt_Age converts to 0 and gives "BMI Percentile". The heading
                            // array has 13 entries to match the column count of 13.
                            string[] heading = { "Vitals", "Height (cm)", "Weight (KG)", Convert.ToInt32(CDACommon.Prt_Age) > 20 ? "BMI" : "BMI Percentile", "Blood Pressure-Systolic mm[Hg]", "Blood Pressure-Diastolic mm[Hg])", "Respiratory Rate[minute]", "O2 (%)BldC Oximetry ", "Body Temperature[celcious]", "Heart Rate", "Inhaled Oxygen Concentration[%]", "Weight-for-Length Percentile (Birth-36 months)", "Head Occipital-Frontal Circumference Percentile (Birth-36 months)" };
                            // The column count must equal the heading array length and the order
                            // of the columns in Dt. Adding or removing a vital sign means changing
                            // the heading array, this count and the query together.
                            objDoc = CreateText(Dt.Rows.Count, 13, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // An empty vitals table gives "No Vital Sign.", the same text as the
                            // null-Dt branch.
                            var con = new StrucDocContent();
                            string[] conText = { "No Vital Sign." };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Vital Sign." };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;

                // Immunization combines isNKP suppression, a seven-column table, and an
                // IsImmunization-gated free-text fallback for the no-rows and null cases.
                case SectionName.Immunization:
                    if (Dt != null)
                    {
                        // This local flag starts false for each call and is set only by the loop
                        // below.
                        bool isNKIMM = false;
                        if (Dt.Rows.Count > 0)
                        {
                            // There are seven immunization columns; the count of 7 passed below
                            // must match this array.
                            string[] heading = { "Vaccine", "CVX code", "Administration Date", "Status", "Note", "Refused Date", "Lot Number" };
                            // A single row with isNKP "True" replaces the immunization table with
                            // "No known Immunization". Dt must contain the isNKP column.
                            for (int i = 0; i < Dt.Rows.Count; i++)
                            {
                                // This is the same exact "True" match as Problems, so a single
                                // flagged row is enough to set isNKIMM.
                                if (Dt.Rows[i]["isNKP"].ToString() == "True")
                                    isNKIMM = true;
                            }

                            if (isNKIMM)
                            {
                                var con = new StrucDocContent();
                                string[] conText = { "No known Immunization" };
                                con.Text = conText;

                                object[] objItemList = { con };
                                objDoc.Items = objItemList;
                            }
                            else
                            {
                                // Reached only when no row is flagged. Dt.Rows.Count passes the
                                // total number of rows.
                                objDoc = CreateText(Dt.Rows.Count, 7, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                            }


                        }
                        else
                        {
                            // "No Immunization." covers the no-rows case and differs from "No
                            // known Immunization", which is used for flagged rows.
                            var con = new StrucDocContent();
                            string[] conText = { "No Immunization." };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;

                            // Immunization follows the same free-text rule: it is used only with
                            // prt_FreeText and IsImmunization both set, and only when it returns a
                            // non-null first item.
                            if (FreeText.prt_FreeText && IsImmunization)
                            {
                                StrucDocTable[] objTable = new StrucDocTable[1];
                                objTable[0] = new StrucDocTable();
                                objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                                if (objDoc.Items[0] == null)
                                {
                                    objDoc.Items = objItemList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The null-Dt placeholder uses the same "No Immunization." text and is
                        // followed by the same fallback.
                        var con = new StrucDocContent();
                        string[] conText = { "No Immunization." };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;

                        if (FreeText.prt_FreeText && IsImmunization)
                        {
                            StrucDocTable[] objTable = new StrucDocTable[1];
                            objTable[0] = new StrucDocTable();
                            objDoc.Items = CreateTableofFreeText(objSectionName, objAPI, objTable);
                            if (objDoc.Items[0] == null)
                            {
                                objDoc.Items = objItemList;
                            }
                        }
                    }

                    break;

                // SocialHistory builds four columns with smoking status first. It has no fallback
                // and shows the same message for null and empty Dt.
                case SectionName.SocialHistory:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            // There are four social history columns, so the count passed is 4.
                            string[] heading = { "Smoking Status", "Description", "Snomed Code", "Date" };
                            objDoc = CreateText(Dt.Rows.Count, 4, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // The empty-table message matches the null-Dt one word for word.
                            var con = new StrucDocContent();
                            string[] conText = { "No Social History." };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Social History." };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;

                // Encounter builds five columns with the date first. Both empty cases show "No
                // Encounter Data.", and there is no fallback.
                case SectionName.Encounter:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            // There are five encounter columns, so the count passed is 5.
                            string[] heading = { "Date", "Snomed Desc", "Snomed Code", "ICD10 Code", "Status" };
                            objDoc = CreateText(Dt.Rows.Count, 5, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // This is the empty-table placeholder. The null branch below creates
                            // an identical one.
                            var con = new StrucDocContent();
                            string[] conText = { "No Encounter Data." };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Encounter Data." };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;

                // Functional builds three columns: functional status, date, status. It has no
                // fallback.
                case SectionName.Functional:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "Functional Status", "Date", "Status" };
                            objDoc = CreateText(Dt.Rows.Count, 3, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // "No Functional Status." is used for both empty and null Dt.
                            var con = new StrucDocContent();
                            string[] conText = { "No Functional Status." };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Functional Status." };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;

                // ReasonforReferral is a single-column table like DiagImgReport and FutureApp. It
                // is the one section whose null and empty messages differ in wording while both
                // lack a fallback.
                case SectionName.ReasonforReferral:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            // One heading means a count of 1 in the call below, and Dt must supply
                            // one column per row.
                            string[] heading = { "Reason for Referral" };
                            objDoc = CreateText(Dt.Rows.Count, 1, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            var con = new StrucDocContent();
                            // An empty table shows "No information", while a null Dt shows "No
                            // Data Found". The two cases are worded differently.
                            string[] conText = { "No information" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        // Shown only when Dt itself is null. An empty but non-null table gets "No
                        // information" instead.
                        var con = new StrucDocContent();
                        string[] conText = { "No Data Found" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;
                // MedicationAdministered uses its own five-column layout. It has neither the isNKP
                // check nor the IsMedication fallback used by MEdication.
                case SectionName.MedicationAdministered:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            // There are five administered-medication columns, so the count passed
                            // is 5.
                            string[] heading = { "RxNormCode", "Medication", "Sig", "Date", "Status" };
                            objDoc = CreateText(Dt.Rows.Count, 5, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // Both empty paths show "No Medication Administered".
                            var con = new StrucDocContent();
                            string[] conText = { "No Medication Administered" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Medication Administered" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;
                // FutureApp is a single-column table: each row gives one appointment entry under
                // "Appointment Details".
                case SectionName.FutureApp:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            // One heading goes with the count of 1 passed below, so Dt must supply
                            // a single column.
                            string[] heading = { "Appointment Details" };
                            objDoc = CreateText(Dt.Rows.Count, 1, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            var con = new StrucDocContent();
                            string[] conText = { "No Future Appointments" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Future Appointments" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;
                // MentalStatus has the same three-column shape as Functional. Its message is "No
                // Information." for both empty cases.
                case SectionName.MentalStatus:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            string[] heading = { "CognitiveStatus", "Date", "Status" };
                            objDoc = CreateText(Dt.Rows.Count, 3, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            var con = new StrucDocContent();
                            string[] conText = { "No Information." };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Information." };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;
                // Goals builds three columns: goal, value, date. It has no fallback, and both
                // empty cases show "No Information.".
                case SectionName.Goals:
                    if (Dt != null)
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            // The count of 3 passed next must track these three headings and the
                            // columns of Dt.
                            string[] heading = { "Goal", "Value", "Date" };
                            objDoc = CreateText(Dt.Rows.Count, 3, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            var con = new StrucDocContent();
                            string[] conText = { "No Information." };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Information." };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;
                // If Dt has 2 rows but dtFull is null or empty, the result is still "No
                // Information.", so Dt's rows alone never produce a table here. A null Dt gives
                // the message whatever dtFull holds.
                case SectionName.HealthConcerns:
                    if (Dt != null)
                    {
                        // HealthConcerns is the one section that decides table or message from
                        // dtFull rather than Dt. Dt must still be non-null, because Dt.Rows.Count
                        // is passed as the row count. If Dt is empty but dtFull has rows,
                        // CreateText is still called, with a count of zero.
                        if (dtFull != null && dtFull.Rows.Count > 0)
                        {
                            string[] heading = { "Concern", "Status", "Date" };
                            // HealthConcerns is the only call that passes dtFull, as the seventh
                            // argument. Every other section passes null there.
                            objDoc = CreateText(Dt.Rows.Count, 3, heading, Dt, CreateReferenceIDName(objSectionName), null, dtFull, objAPI);
                        }
                        else
                        {
                            var con = new StrucDocContent();
                            string[] conText = { "No Information." };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Information." };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;
                // Notes builds three columns, and the first heading is taken from the data rather
                // than fixed.
                case SectionName.Notes:
                    if (Dt != null)
                    {
                        // The TemplateName read below is safe from an empty-row error only because
                        // this check has confirmed at least one row.
                        if (Dt.Rows.Count > 0)
                        {
                            // The first column heading comes from the TemplateName of the first
                            // row only. If later rows carry a different TemplateName, they still
                            // sit under the first row's heading. Dt must contain a TemplateName
                            // column, or the indexer throws.
                            string[] heading = { Dt.Rows[0]["TemplateName"].ToString(), "Date", "Written By" };
                            // The heading array is complete before CreateText runs. Its first
                            // entry is the first row's template name, followed by the date and the
                            // author.
                            objDoc = CreateText(Dt.Rows.Count, 3, heading, Dt, CreateReferenceIDName(objSectionName), null, null, objAPI);
                        }
                        else
                        {
                            // "No Notes" is shown for both empty and null Dt, and no TemplateName
                            // is read on these paths.
                            var con = new StrucDocContent();
                            string[] conText = { "No Notes" };
                            con.Text = conText;

                            object[] objItemList = { con };
                            objDoc.Items = objItemList;
                        }
                    }
                    else
                    {
                        var con = new StrucDocContent();
                        string[] conText = { "No Notes" };
                        con.Text = conText;

                        object[] objItemList = { con };
                        objDoc.Items = objItemList;
                    }

                    break;
            }

            // objDoc is either the fresh StrucDocText created at the top or the object returned by
            // CreateText. For sections without a case, it is returned with no Items or Text set.
            return objDoc;
        }

        #endregion
    }
}
