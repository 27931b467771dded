/*
 * Applies a table style and header, footer and colour settings to a PowerPoint table so that it
 * matches a source table. setTableParams reads a "row,column" position, looks up a style
 * identifier in the grid built by getTableStyles and applies it, then resizes the table. Without
 * retainColors, it compares neighbouring cells of the source table with tableCellsDiffer to decide
 * whether the new table should turn on its FirstRow, LastRow, FirstCol and LastCol flags. With
 * retainColors, it copies fill and text colours cell by cell instead. In both cases the source
 * table's banding flags are switched off while it is read and are restored afterwards.
 */
using System;
using OF = Microsoft.Office.Core;
using PRES = Microsoft.Office.Interop.PowerPoint;

namespace N_Builder
{
    public class BuildTable
    {
        /// <summary>
        /// Builds a new grid of style identifier strings on each call. The first index is the group
        /// named in the comments and the second index is the variant within that group.
        /// </summary>
        static string[,] getTableStyles()
        {
            // Row 0 is never filled, and row 11 fills only columns 0 to 3, so those entries stay
            // null. The range check in setTableParams rejects exactly those positions, so a null
            // identifier is never applied.
            string[,] styles = new string[12, 7];

            // Tables Are Medium Themed
            styles[1, 0] = "{2D5ABB26-0587-4C30-8999-92F81FD0307C}";
            styles[1, 1] = "{3C2FFA5D-87B4-456A-9821-1D502468CF0F}";
            styles[1, 2] = "{284E427A-3D55-4303-BF80-6455036E1DE7}";
            styles[1, 3] = "{69C7853C-536D-4A76-A0AE-DD22124D55A5}";
            styles[1, 4] = "{775DCB02-9BB8-47FD-8907-85C794F793BA}";
            styles[1, 5] = "{35758FB7-9AC5-4552-8A53-C91805E547FA}";
            styles[1, 6] = "{08FB837D-C827-4EFA-A057-4D05807E0F7C}";
            // Tables are Light themed with accent
            styles[2, 0] = "{5940675A-B579-460E-94D1-54222C63F5DA}";
            styles[2, 1] = "{D113A9D2-9D6B-4929-AA2D-F23B5EE8CBE7}";
            styles[2, 2] = "{18603FDC-E32A-4AB5-989C-0864C3EAD2B8}";
            styles[2, 3] = "{306799F8-075E-4A3A-A7F6-7FBC6576F1A4}";
            styles[2, 4] = "{E269D01E-BC32-4049-B463-5C60D7B0CCD2}";
            styles[2, 5] = "{327F97BB-C833-4FB7-BDE5-3F7075034690}";
            styles[2, 6] = "{638B1855-1B75-4FBE-930C-398BA8C253C6}";
            // Tables are Light themed
            styles[3, 0] = "{9D7B26C5-4107-4FEC-AEDC-1716B250A1EF}";
            styles[3, 1] = "{3B4B98B0-60AC-42C2-AFA5-B58CD77FA1E5}";
            styles[3, 2] = "{0E3FDE45-AF77-4B5C-9715-49D594BDF05E}";
            styles[3, 3] = "{C083E6E3-FA7D-4D7B-A595-EF9225AFEA82}";
            styles[3, 4] = "{D27102A9-8310-4765-A935-A1911B00CA55}";
            styles[3, 5] = "{5FD0F851-EC5A-4D38-B0AD-8093EC10F338}";
            styles[3, 6] = "{68D230F3-CF80-4859-8CE7-A43EE81993B5}";
            // Tables are Medium themed as dark
            styles[4, 0] = "{7E9639D4-E3E2-4D34-9284-5A2195B3D0D7}";
            styles[4, 1] = "{69012ECD-51FC-41F1-AA8D-1B2483CD663E}";
            styles[4, 2] = "{72833802-FEF1-4C79-8D5D-14CF1EAF98D9}";
            styles[4, 3] = "{F2DE63D5-997A-4646-A377-4702673A728D}";
            styles[4, 4] = "{17292A2E-F333-43FB-9621-5CBBE7FDCDCB}";
            styles[4, 5] = "{5A111915-BE36-4E01-A7E5-04B1672EAD32}";
            styles[4, 6] = "{912C8C85-51F0-491E-9774-3900AFEF0FD7}";
            // Tables are Light themed as dark
            styles[5, 0] = "{616DA210-FB5B-4158-B5E0-FEB733F419BA}";
            styles[5, 1] = "{BC89EF96-8CEA-46FF-86C4-4CE0E7609802}";
            styles[5, 2] = "{5DA37D80-6434-44D0-A028-1B22A696006F}";
            styles[5, 3] = "{8799B23B-EC83-4686-B30A-512413B5E67A}";
            styles[5, 4] = "{ED083AE6-46FA-4A59-8FB0-9F97EB10719F}";
            styles[5, 5] = "{BDBED569-4797-4DF1-A0F4-6AAB3CD982D8}";
            styles[5, 6] = "{E8B1032C-EA38-4F05-BA0D-38AFFFC7BED3}";
            // Tables are Dark Themed with accent
            styles[6, 0] = "{793D81CF-94F2-401A-BA57-92F5A7B2D0C5}";
            styles[6, 1] = "{B301B821-A1FF-4177-AEE7-76D212191A09}";
            styles[6, 2] = "{9DCAF9ED-07DC-4A11-8D7F-57B35C25682E}";
            styles[6, 3] = "{1FECB4D8-DB02-4DC6-A0A2-4F2EBAE1DC90}";
            styles[6, 4] = "{1E171933-4619-4E11-9A3F-F7608DF75F80}";
            styles[6, 5] = "{FABFCF23-3B69-468F-B69F-88F6DE6A72F2}";
            styles[6, 6] = "{10A1B5D5-9B99-4C35-A422-299274C87663}";
            // Tables are Dark Themed
            styles[7, 0] = "{073A0DAA-6AF3-43AB-8588-CEC1D06C72B9}";
            styles[7, 1] = "{5C22544A-7EE6-4342-B048-85BDC9FD1C3A}";
            styles[7, 2] = "{21E4AEA4-8DFA-4A89-87EB-49C32662AFE0}";
            styles[7, 3] = "{F5AB1C69-6EDB-4FF4-983F-18BD219EF322}";
            styles[7, 4] = "{00A15C55-8517-42AA-B614-E9B94910E393}";
            styles[7, 5] = "{7DF18680-E054-41AD-8BC1-D1AEF772440D}";
            styles[7, 6] = "{93296810-A885-4BE3-A3E7-6D5BEEA58F35}";
            // Tables are Themed no fills and use accent
            styles[8, 0] = "{8EC20E35-A176-4012-BC5E-935CFFF8708E}";
            styles[8, 1] = "{6E25E649-3F16-4E02-A733-19D2CDBF48F0}";
            styles[8, 2] = "{85BE263C-DBD7-4A20-BB59-AAB30ACAA65A}";
            styles[8, 3] = "{EB344D84-9AFB-497E-A393-DC336BA19D2E}";
            styles[8, 4] = "{EB9631B5-78F2-41C9-869B-9F39066F8104}";
            styles[8, 5] = "{74C1A8A3-306A-4EB7-A6B1-4F7E0EB9C5D6}";
            styles[8, 6] = "{2A488322-F2BA-4B5B-9748-0D474271808F}";
            // Tables are Themed no fills
            styles[9, 0] = "{D7AC3CCA-C797-4891-BE02-D94E43425B78}";
            styles[9, 1] = "{69CF1AB2-1976-4502-BF36-3FF5EA218861}";
            styles[9, 2] = "{8A107856-5554-42FB-B03E-39F5DBC370BA}";
            styles[9, 3] = "{0505E3EF-67EA-436B-97B2-0124C06EBD24}";
            styles[9, 4] = "{C4B1156A-380E-4F78-BDF5-A606A8083BF9}";
            styles[9, 5] = "{22838BEF-8BB2-4498-84A7-C5851F593DF1}";
            styles[9, 6] = "{16D9F66E-5EB9-4882-86FB-DCBF35E3C3E4}";
            // Tables are Themed with borders
            styles[10, 0] = "{E8034E78-7F5D-4C2E-B375-FC64B27BC917}";
            styles[10, 1] = "{125E5076-3810-47DD-B79F-674D7AD40C01}";
            styles[10, 2] = "{37CE84F3-28C3-443E-9E96-99CF82512B78}";
            styles[10, 3] = "{D03447BB-5D67-496B-8E87-E561075AD55C}";
            styles[10, 4] = "{E929F9F4-4A8F-4326-A1B4-22849713DDAB}";
            styles[10, 5] = "{8FD4443E-F989-4FC4-A0C8-D5A2AF1F390B}";
            styles[10, 6] = "{AF606853-7671-496A-8E4F-DF71F8EC918B}";
            // Tables are Custom Themed
            styles[11, 0] = "{5202B0CA-FC54-4496-8BCA-5EF66A818D29}";
            styles[11, 1] = "{0660B408-B3CF-4A94-85FC-2B1E0A45F4A2}";
            styles[11, 2] = "{91EBBBCC-DAD2-459C-BE2E-F6DE35CF9A28}";
            styles[11, 3] = "{46F890A9-2807-4EBB-B81D-B2AA78EC7F39}";

            return styles;
        }

        /// <summary>
        /// Returns at once when tableStyle is empty, which leaves the table as it is. Otherwise it
        /// applies the looked-up style (unless retainColors is set), fits the shape to width and
        /// height, and then either infers the header and footer flags or copies colours from
        /// origTableShape. Both shapes must hold tables.
        /// </summary>
        public static void setTableParams(PRES.ShapeRange tableShape, PRES.Shape origTableShape,
                                            string tableStyle, float width, float height, bool retainColors)
        {
            //  Default is no style only if it's empty. Else we'll retain the style from the original table shape
            if (tableStyle == "")
            {
                return;
            }

            PRES.Table table = tableShape.Table;
            PRES.Table origTable = origTableShape.Table;

            string[,] tableStyles = getTableStyles();


            // tableStyle must look like "3,2": the first number selects the group row and the
            // second selects the variant column. Only the first two parts are read, and each must
            // parse as an integer.
            string[] tableStyleSplit = tableStyle.Split(',');

            int tableStylePos = Convert.ToInt32(tableStyleSplit[0]);
            int tableMutatePos = Convert.ToInt32(tableStyleSplit[1]);

            // Accepted positions are groups 1 to 11 with variants 0 to 6, except group 11, which
            // allows only variants 0 to 3. For example, "11,5" is logged as illegal and the method
            // returns before anything is changed.
            if (tableStylePos < 1 || tableStylePos > 11 || tableMutatePos < 0 || tableMutatePos > 6
                || (tableStylePos == 11 && tableMutatePos > 3))
            {
                ClientUtilities.Log.WriteLine("Illegal Table Style position:" + tableStyle);
                return;
            }

            string toApply = tableStyles[tableStylePos, tableMutatePos];
            
                //  For some reason when we set Retain Colors property it should not apply the style... Instead it will create a style from the
                //  original shape. 
            if (!retainColors)
            {

                table.ApplyStyle(toApply, false);
            
                ClientUtilities.Log.WriteLine("Applying Table Style:" + tableStyle + " = " + toApply);
            }


            // The table is resized only when both dimensions are positive, so passing 0 for either
            // one keeps its current size.
            if (width > 0 && height > 0)
            {
                TextAutofit_Compatible.fitTableToSize(tableShape, width, height);
            }


            // The counts come from the new table, but the comparisons below read cells from
            // origTable at the same positions. Both tables must therefore have at least these
            // dimensions.
            int columnCount = table.Columns.Count;
            int rowCount = table.Rows.Count;

            // The source table's banding flags are saved here because the branches below clear
            // them and must put them back when they finish.
            bool horizBanding = origTable.HorizBanding;
            bool vertBanding = origTable.VertBanding;


            if (!retainColors)
            {
                // Needs at least two rows, because each column compares row 1 with row 2 and the
                // last row with the row before it.
                if (rowCount > 1)
                {
                    // Banding is switched off on the source table during the comparison, so
                    // striped fills do not make ordinary rows look different from one another.
                    origTable.HorizBanding = false;
                    int diffTopRow = 0;
                    int diffLastRow = 0;

                    //  Test the first and last column to know if there's a special
                    // top or bottom row. We can't properly test on all rows,
                    // some rows may display 10% darker or lighter and fool us...
                    for (int colNum = 1; colNum <= columnCount; colNum++)
                    {
                        if (tableCellsDiffer(origTable.Cell(1, colNum), origTable.Cell(2, colNum)))
                        {
                            diffTopRow++;
                        }
                        if (tableCellsDiffer(origTable.Cell(rowCount - 1, colNum), origTable.Cell(rowCount, colNum)))
                        {
                            diffLastRow++;
                        }
                    }

                    // A header row is inferred only when more than one column differs and more
                    // than 60% of the columns differ. With 5 columns this needs 4 or 5, because 5
                    // × 0.6 = 3. A one-column table can count at most 1, so it never gets
                    // FirstRow.
                    if (diffTopRow > 1 && diffTopRow > (columnCount * 0.6))
                    {
                        table.FirstRow = true;
                    }

                    //VET-25: some tables have white-on-white text
                    //Don't set the table.LastRow to true if the table only has two rows
                    if (diffLastRow > 1 && diffLastRow > (columnCount * 0.6) && origTable.Rows.Count > 2)
                    {
                        // With only two rows, the last-row comparison is the same pair as the
                        // top-row comparison, which is why LastRow also requires more than two
                        // source rows.
                        table.LastRow = true;
                    }


                    // Horizontal banding is put back before the column pass, which then switches
                    // off vertical banding only.
                    origTable.HorizBanding = horizBanding;

                }

                // Mirrors the row pass across columns: column 1 is compared with column 2, and the
                // last column with the one before it, in every row. The same 60% and more-than-one
                // thresholds use rowCount.
                if (columnCount > 1)
                {
                    origTable.VertBanding = false;
                    int diffFirstCol = 0;
                    int diffLastCol = 0;

                    for (int rowNum = 1; rowNum <= rowCount; rowNum++)
                    {
                        if (tableCellsDiffer(origTable.Cell(rowNum, 1), origTable.Cell(rowNum, 2)))
                        {
                            diffFirstCol++;
                        }
                        if (tableCellsDiffer(origTable.Cell(rowNum, columnCount - 1), origTable.Cell(rowNum, columnCount)))
                        {
                            diffLastCol++;
                        }
                    }

                    if (diffFirstCol > 1 && diffFirstCol > (rowCount * 0.6))
                    {
                        table.FirstCol = true;
                    }

                    if (diffLastCol > 1 && diffLastCol > (rowCount * 0.6) && origTable.Columns.Count > 2)
                    {
                        // As with LastRow, the source table must have more than two columns, so
                        // that the last-column pair is not the same pair as the first-column pair.
                        table.LastCol = true;
                    }

                    origTable.VertBanding = vertBanding;
                }
            }
            else
            {
                // When we keep the original colors we copy all table colors manually
                origTable.HorizBanding = false;
                // Both banding flags are switched off on the source table before its cell colours
                // are read.
                origTable.VertBanding = false;

                // The loops are bounded by the source table's size and write to the same positions
                // in the new table, so the new table must be at least as large.
                for (int rowNum = 1; rowNum <= origTable.Rows.Count; rowNum++)
                {
                    for (int colNum = 1; colNum <= origTable.Columns.Count; colNum++)
                    {
                        PRES.Cell origCell = origTable.Cell(rowNum, colNum);
                        PRES.Cell targetCell = table.Cell(rowNum, colNum);

                        // Both the back and fore fill colours are copied, so that whichever one
                        // the cell's fill shows matches the source.
                        targetCell.Shape.Fill.BackColor.RGB = origCell.Shape.Fill.BackColor.RGB;
                        targetCell.Shape.Fill.ForeColor.RGB = origCell.Shape.Fill.ForeColor.RGB;

                        // Also copy all the text and forecolor
                        if (targetCell.Shape.HasTextFrame == OF.MsoTriState.msoTrue)
                        {
                            // The loop count comes from the target cell's runs, and the source run
                            // with the same index is read. Both cells are expected to split their
                            // text into at least as many runs as the target has.
                            for (int runN = 1; runN <= targetCell.Shape.TextFrame.TextRange.Runs().Count; runN++)
                            {
                                PRES.TextRange origRun = origCell.Shape.TextFrame.TextRange.Runs(runN, 1);
                                PRES.TextRange targetRun = targetCell.Shape.TextFrame.TextRange.Runs(runN, 1);

                                targetRun.Font.Color.RGB = origRun.Font.Color.RGB;
                            }
                        }

                    }
                }



                // Restore the banding properties
                origTable.HorizBanding = horizBanding;
                // The source table's banding is restored only after every cell has been read.
                origTable.VertBanding = vertBanding;
            }
        }


        /// <summary>
        /// Returns true when two cells look different in font style, font colour, font name, font
        /// size by more than 15%, or cell fill. setTableParams uses it to decide whether a header
        /// or footer row or column stands out.
        /// </summary>
        private static bool tableCellsDiffer(PRES.Cell firstCell, PRES.Cell otherCell)
        {
            OF.Font2 first = firstCell.Shape.TextFrame2.TextRange.Font;
            OF.Font2 second = otherCell.Shape.TextFrame2.TextRange.Font;

            // TriStates cannot be read reliably from multiple runs, so compare the runs one by one
            bool anyBold = false;
            bool anyItalic = false;
            bool anyUnderline = false;
            // These values act as placeholders until the first run of firstCell is read. If
            // firstCell has no runs, the second cell's runs are compared against these values.
            OF.MsoTriState computedBold = OF.MsoTriState.msoCTrue;
            OF.MsoTriState computedItalic = OF.MsoTriState.msoCTrue;
            OF.MsoTextUnderlineType computedUnderline = OF.MsoTextUnderlineType.msoUnderlineDotDotDashHeavyLine;

            bool first2 = true;

            // Runs[-1, -1] enumerates every run in the cell. The first run sets the reference
            // bold, italic and underline values, and any later run that disagrees marks that
            // attribute as varying.
            foreach (OF.TextRange2 run in firstCell.Shape.TextFrame2.TextRange.Runs[-1, -1])
            {
                if (first2)
                {
                    first2 = false;
                    computedBold = run.Font.Bold;
                    computedItalic = run.Font.Italic;
                    computedUnderline = run.Font.UnderlineStyle;
                }
                else
                {
                    if (computedBold != run.Font.Bold)
                    {
                        anyBold = true;
                    }
                    if (computedUnderline != run.Font.UnderlineStyle)
                    {
                        anyUnderline = true;
                    }
                    if (computedItalic != run.Font.Italic)
                    {
                        anyItalic = true;
                    }
                }
            }

            // Each run of the second cell is checked against the first cell's first run, not
            // against the other runs in its own cell.
            foreach (OF.TextRange2 run in otherCell.Shape.TextFrame2.TextRange.Runs[-1, -1])
            {
                if (computedBold != run.Font.Bold)
                {
                    anyBold = true;
                }
                if (computedUnderline != run.Font.UnderlineStyle)
                {
                    anyUnderline = true;
                }
                if (computedItalic != run.Font.Italic)
                {
                    anyItalic = true;
                }
            }

            // A bold difference counts only when no run disagreed with the reference, the two
            // cells' fonts report different values, and neither cell reports a mixed value.
            // Underline and italic follow the same rule.
            bool boldDifferent = (!anyBold) && (first.Bold != second.Bold && first.Bold != OF.MsoTriState.msoTriStateMixed && second.Bold != OF.MsoTriState.msoTriStateMixed);
            bool underlineDifferent = (!anyUnderline) && (first.UnderlineStyle != second.UnderlineStyle && first.UnderlineStyle != OF.MsoTextUnderlineType.msoUnderlineMixed && second.UnderlineStyle != OF.MsoTextUnderlineType.msoUnderlineMixed);
            bool italicDifferent = (!anyItalic ) && (first.Italic != second.Italic && first.Italic != OF.MsoTriState.msoTriStateMixed && second.Italic != OF.MsoTriState.msoTriStateMixed);

            // Any change in font fill colour or font name also marks the cells as different.
            if (boldDifferent || underlineDifferent || italicDifferent ||
                first.Fill.ForeColor.RGB != second.Fill.ForeColor.RGB ||
                first.Fill.BackColor.RGB != second.Fill.BackColor.RGB ||
                first.Name != second.Name)
            {
                return true;
            }

            // The size ratio is inverted when it is below 1, so the order of the two cells does
            // not matter. For example, 20 and 24 give 0.833, which becomes 1.2 and exceeds 1.15,
            // so the cells differ. Sizes of 20 and 22 give 1.1, which does not count.
            float sizeDif = first.Size / second.Size;
            if (sizeDif < 1)
            {
                sizeDif = 1 / sizeDif;
            }

            if (sizeDif > 1.15f)
            {
                return true;
            }

            // This check runs only after the font tests have passed, so cells whose text looks the
            // same are still told apart by their cell fill colours.
            if (firstCell.Shape.Fill.ForeColor.RGB != otherCell.Shape.Fill.ForeColor.RGB ||
                firstCell.Shape.Fill.BackColor.RGB != otherCell.Shape.Fill.BackColor.RGB)
            {
                return true;
            }

            return false;
        }
    }
}
