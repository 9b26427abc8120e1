/*
 * Copies spot placements from grid cells into XML text on the clipboard and pastes them back into
 * a grid, keeping the shape of the copied area. To copy, GridBlocksBuffer builds one
 * GridBlocksXmlFormat for the grid's media plan and feeds it each cell. To paste or to check for
 * spots, it parses the clipboard text into a second instance. The document nests CopyArea, a
 * MediaPlan element with the plan id, Column and Row elements with index attributes, and Spot
 * elements carrying the plan number, the database id and each parameter of the reference. A paste
 * is applied only to a grid whose media plan has the same id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using storm.controls.planningGrid;
using System.Xml;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Has only static members, and the private constructor keeps it from being created.
    /// </summary>
    public class GridBlocksBuffer
    {
        GridBlocksBuffer() {}

        public static void CopyCells(MediaGridView gridView, IEnumerable<CellLocation> cells)
        {
            GridBlocksXmlFormat gridBlocksFormat = new GridBlocksXmlFormat(gridView.MediaPlan.Id);
            foreach (CellLocation cell in cells)
            {
                gridBlocksFormat.GridBlocksToXml(gridView, cell);
            }
            // The clipboard gets the serialized document even when no copied cell had a block; in
            // that case it holds only the root and an empty MediaPlan element.
            Clipboard.Clear();
            Clipboard.SetText(gridBlocksFormat.GetFormatResult().InnerXml);
        }

        public static void PasteCells(MediaGridView gridView, CellLocation activeCell, GridBlocksXmlFormat.AppendType appendType)
        {
            string strFormat = Clipboard.GetText();
            if (string.IsNullOrEmpty(strFormat))
                return;
 
            XmlDocument xmlFormat = new XmlDocument();
            // With the resolver set to null, external resources such as DTDs named in the
            // clipboard text are not resolved.
            xmlFormat.XmlResolver = null;
            // Text that is not well-formed XML ends the paste silently.
            try{ 
                xmlFormat.LoadXml(strFormat); 
            }catch(XmlException){ return; }
            
            GridBlocksXmlFormat gridBlocksFormat = new GridBlocksXmlFormat(xmlFormat);
            gridBlocksFormat.XmlToGridBlocks(gridView, activeCell, appendType);
        }


        /// <summary>
        /// Reports whether the first Row element in the clipboard XML has any content. Empty text
        /// or text that is not XML gives false.
        /// </summary>
        public static bool IsContainsSpots()
        {
            string strFormat = Clipboard.GetText();
            if (string.IsNullOrEmpty(strFormat))
                return false;
            

            XmlDocument xmlFormat = new XmlDocument();
            xmlFormat.XmlResolver = null;
            try
            {
                xmlFormat.LoadXml(strFormat);
            }
            catch (XmlException) { return false; }

            GridBlocksXmlFormat gridBlocksFormat = new GridBlocksXmlFormat(xmlFormat);
            return gridBlocksFormat.IsContainsSpots();
            
        }
    }

    public class GridBlocksXmlFormat
    {
        XmlDocument XmlBlocksFormat = new XmlDocument();
        /// <summary>
        /// The MediaPlan element under the root. Only the id constructor sets it, so it stays null
        /// on an instance built from a parsed document.
        /// </summary>
        XmlElement MediaPlanElem;
        /// <summary>
        /// Element names by nesting depth, from CopyArea at 0 to Spot at 4; every path and element
        /// the class builds or selects indexes into this array.
        /// </summary>
        string[] Elements = new string[] { "CopyArea", "MediaPlan", "Column", "Row", "Spot" };

        public enum AppendType { Append, Rewrite, };

        /// <summary>
        /// Starts a document that holds just the root and the MediaPlan element with the plan id;
        /// GridBlocksToXml then adds columns under it.
        /// </summary>
        public GridBlocksXmlFormat(int mediaPlanId)
        {
            XmlElement root = XmlBlocksFormat.CreateElement(Elements[0]);
            XmlBlocksFormat.AppendChild(root);
            MediaPlanElem = XmlBlocksFormat.CreateElement(Elements[1]);
            MediaPlanElem.Attributes.Append(CreateAttribute("id", mediaPlanId.ToString()));
            root.AppendChild(MediaPlanElem);
        }

        /// <summary>
        /// Wraps an already parsed document for reading, replacing the empty document created by
        /// the field initializer.
        /// </summary>
        public GridBlocksXmlFormat(XmlDocument xmlBlocks)
        {
            XmlBlocksFormat = xmlBlocks;        
        }

        /// <summary>
        /// Adds one cell to the document, or nothing when the cell has no block. Cells in the same
        /// column share one Column element, found by its index. Each call adds a new Row, even when
        /// no spot qualifies.
        /// </summary>
        public void GridBlocksToXml(MediaGridView gridView, CellLocation cell)
        {
            GridBlock block = gridView.GetBlock(cell.Column, cell.Row);
            if (block == null)
                return;

            XmlElement ColumnElem = GetColumnByIndex(MediaPlanElem, "index", cell.Column);
            if (ColumnElem == null)
            {
                ColumnElem = XmlBlocksFormat.CreateElement(Elements[2]);
                ColumnElem.Attributes.Append(CreateAttribute("index", cell.Column.ToString()));
            }
            
            XmlElement RowElem = XmlBlocksFormat.CreateElement(Elements[3]);
            RowElem.Attributes.Append(CreateAttribute("index", cell.Row.ToString()));

            foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
            {
                if (item != null)
                {
                    Phonogram phonogram = item.Value;
                    if (phonogram != null)
                    {
                        // A spot is copied only when it has a database id, its version parameter
                        // equals the grid's current version and it belongs to the grid's media
                        // plan. Other references in the block are skipped.
                        if (phonogram.DDB_ID != null && (int)item["version"] == gridView.CurrentVersion && item.Value.MediaPlan == gridView.MediaPlan)
                        {
                            XmlElement SpotElem = XmlBlocksFormat.CreateElement(Elements[4]);
                            SpotElem.Attributes.Append(CreateAttribute("PlanNum", phonogram.PlanNumber.ToString()));
                            SpotElem.Attributes.Append(CreateAttribute("DbId", phonogram.DDB_ID.ToString()));
                            // Each parameter becomes an attribute of the same name, with null
                            // written as an empty string. Paste reads version, is_bonus and
                            // placementMethod back from these by name.
                            foreach (string prop in item.Parameters)
                            {
                                string val = item[prop] != null ? item[prop].ToString() : "";
                                SpotElem.Attributes.Append(CreateAttribute(prop, val));
                            }
                            RowElem.AppendChild(SpotElem);
                        }
                    }
                }
            }
            ColumnElem.AppendChild(RowElem);
            // AppendChild moves a Column that is already in the document to the end of the
            // MediaPlan's children rather than adding it twice.
            MediaPlanElem.AppendChild(ColumnElem);
        }

        /// <summary>
        /// Pastes each copied cell at its stored column and row, shifted so that the first copied
        /// column and row land on the active cell; the copied shape, gaps included, is kept.
        /// </summary>
        public void XmlToGridBlocks(MediaGridView gridView, CellLocation activeCell, AppendType appendType)
        {
            // A document without CopyArea/MediaPlan, such as unrelated clipboard XML, pastes
            // nothing.
            XmlNode MediaPlanNode = XmlBlocksFormat.SelectSingleNode(string.Format("//{0}/{1}", Elements[0], Elements[1]));
            if (MediaPlanNode == null)
                return;

            int idMediaPlan = Convert.ToInt32(GetAttributeValue(MediaPlanNode, "id"));
            // Spots only paste into a grid whose media plan has the id they were copied under.
            if (gridView.MediaPlan.Id != idMediaPlan)
                return;

            int rowIndex = activeCell.Row;
            int columnIndex = activeCell.Column;

            // The first copied column and row, and the copied column span.
            int firstColumn = int.MaxValue, lastColumn = int.MinValue, firstRow = int.MaxValue;
            foreach (XmlNode column in MediaPlanNode.ChildNodes)
            {
                int index = Convert.ToInt32(GetAttributeValue(column, "index"));
                firstColumn = Math.Min(firstColumn, index);
                lastColumn = Math.Max(lastColumn, index);
                foreach (XmlNode row in column.ChildNodes)
                    firstRow = Math.Min(firstRow, Convert.ToInt32(GetAttributeValue(row, "index")));
            }

            // если при вставке выйдет за пределы таблицы, то расширим еще
            int newColumnsCount = columnIndex + (MediaPlanNode.HasChildNodes ? lastColumn - firstColumn + 1 : 0);
            // The count is the copied column span; e.g. active column 5, columns 2 to 4 copied and
            // 6 grid columns give 8 and extend the period by 2 days.
            if (newColumnsCount > gridView.ColumnsCount)
            {
                DateTime End = gridView.End.AddDays(newColumnsCount - gridView.ColumnsCount);
                gridView.SetPeriod(gridView.Begin, End);
            }

            // All cell updates happen between BeginBatchModifications and EndBatchModifications,
            // and a single RefreshAll follows.
            gridView.BeginBatchModifications();
            foreach (XmlNode column in MediaPlanNode.ChildNodes)
            {
                if (column == null)
                    continue;
                // The offset from the first copied column keeps the gaps: with active column 5 and
                // copied columns 2 and 4, cells go to columns 5 and 7. Columns still past the
                // grid's end after the period was extended are skipped.
                columnIndex = activeCell.Column + Convert.ToInt32(GetAttributeValue(column, "index")) - firstColumn;

                if (columnIndex >= gridView.ColumnsCount)
                    continue;

                foreach (XmlNode row in column.ChildNodes)
                {
                    if (row == null)
                        continue;
                    // Rows use the same offset: with active row 10 and copied rows 3 and 6, cells
                    // go to rows 10 and 13. The grid is never extended downward, so rows past
                    // RowsCount are dropped.
                    rowIndex = activeCell.Row + Convert.ToInt32(GetAttributeValue(row, "index")) - firstRow;

                    if (rowIndex >= gridView.RowsCount)
                        continue;

                    // Rewrite clears the target cell before adding; RemoveTrailers leaves a closed
                    // day's cell as it is.
                    if (appendType == AppendType.Rewrite)
                        gridView.RemoveTrailers(rowIndex, columnIndex);

                    AppendSpotsToGrid(gridView, rowIndex, columnIndex, row);
                }
            }
            gridView.EndBatchModifications();
            gridView.RefreshAll();
        }

        /// <summary>
        /// Adds the spots of one copied Row to the target cell's block and passes the block back to
        /// the grid. Nothing is added when the cell has no block or its day is closed. Otherwise
        /// AddBlock is called even if every spot was skipped.
        /// </summary>
        private void AppendSpotsToGrid(MediaGridView gridView, int rowIndex, int columnIndex, XmlNode row)
        {
            GridBlock block = gridView.GetBlock(columnIndex, rowIndex);
            if (block == null)
                return;

            // если день закрыт, ретранслю ставить не будем
            if (gridView.IsDayClosed(block))
                return;

            foreach (XmlNode spot in row.ChildNodes)
            {
                short planNumber = Convert.ToInt16(GetAttributeValue(spot, "PlanNum"));
                ReferenceSet<Phonogram>.ReferenceItem item =
                    block.Phonograms.FindReference(ph => ph.Value.MediaPlan == gridView.MediaPlan && ph.Value.PlanNumber == planNumber);
                
                // A missing or non-numeric version attribute leaves version at 0.
                int version = 0;
                try
                {
                    version = Convert.ToInt32(GetAttributeValue(spot, "version"));
                }catch{}
                
                // Spots from a version other than the grid's current one are not pasted.
                if (gridView.CurrentVersion != version)
                    continue;

                // Once the plan's status is Approved or any status ordered after it, spots with
                // version 0 are refused.
                if (gridView.MediaPlan.Status >= MediaPlanStatus.Approved && version == 0)
                    continue;

                // The spot is rebuilt from the plan's own phonogram with that plan number, and the
                // spot is dropped when the editor returns none. The new reference takes a fresh
                // number from the block.
                Phonogram addPhon = gridView.MediaPlanEditor.GetPhonogram(planNumber);
                if (addPhon != null) 
                {
                    item = new ReferenceSet<Phonogram>.ReferenceItem(addPhon, block.Phonograms.GetNewNumber());
                    block.Phonograms.Add(item);

                    // If is_bonus is missing or not a boolean, Convert throws and all three
                    // parameters fall back to false, ClockBound and the current version. The
                    // placement is then ClockBound even when the attribute named another method.
                    try
                    {
                        item["is_bonus"] = Convert.ToBoolean(GetAttributeValue(spot, "is_bonus"));
                        item["placementMethod"] = GetPlacement(GetAttributeValue(spot, "placementMethod"));
                        item["version"] = version;
                    }
                    catch 
                    {
                        item["is_bonus"] = false;
                        item["placementMethod"] = TrailerPlacementMethod.ClockBound;
                        item["version"] = gridView.CurrentVersion;
                    }

                    // Release fields start as DBNull on each pasted spot, whatever the copied spot
                    // held.
                    item["released"] = DBNull.Value;
                    item["released_date"] = DBNull.Value;
                }

            }
              gridView.AddBlock(rowIndex, columnIndex, block);
        }
        
        /// <summary>
        /// Returns the document held in the field; CopyCells serializes it through InnerXml.
        /// </summary>
        public XmlDocument GetFormatResult()
        {
            return XmlBlocksFormat;            
        }

        /// <summary>
        /// Finds a child of elem whose attrName attribute equals the index as text, e.g. "3" for 3.
        /// Returns null when MediaPlanElem is unset or nothing matches, and skips nodes with no
        /// attributes.
        /// </summary>
        private XmlElement GetColumnByIndex(XmlElement elem,string attrName, int index)
        {
            if(MediaPlanElem == null)
                return null;

            foreach(XmlNode node in elem.ChildNodes)
            {
                if(node == null)
                    continue;

                if (node.Attributes.Count == 0)
                    continue;
                
                XmlAttribute attr = node.Attributes[attrName];
                if (attr != null &&  attr.Value == index.ToString())
                    return (XmlElement)node;
            }
            return null;
        }

        private XmlAttribute CreateAttribute(string attrName, string value)
        {
            XmlAttribute result = XmlBlocksFormat.CreateAttribute(attrName);
            result.Value = value;
            return result;
        }

        /// <summary>
        /// Any failure, such as a missing attribute or a node without attributes, yields an empty
        /// string instead of an exception.
        /// </summary>
        private string GetAttributeValue(XmlNode node, string attrName)
        {
            try
            {
                return node.Attributes[attrName].Value;
            }
            catch{}
            return string.Empty;
        }

        /// <summary>
        /// Maps a placement method name, matched case-sensitively, to its enum value. An unknown,
        /// empty or differently cased name gives ClockBound.
        /// </summary>
        private TrailerPlacementMethod GetPlacement(string objectName)
        {
            switch (objectName)
            {
                case "ClockBound":
                    return TrailerPlacementMethod.ClockBound;
                case "Unbound":
                    return TrailerPlacementMethod.Unbound;    
                case "FirstInBlock":
                    return TrailerPlacementMethod.FirstInBlock;
                case "SecondInBlock":
                    return TrailerPlacementMethod.SecondInBlock;
                case "ThirdInBlock":
                    return TrailerPlacementMethod.ThirdInBlock;
                case "LastInBlock":
                    return TrailerPlacementMethod.LastInBlock;
            }
            return TrailerPlacementMethod.ClockBound;
        }

        public bool IsContainsSpots()
        {
            // Only the first Row in document order is checked, and it counts as holding spots when
            // it has any inner XML.
            XmlNode row = XmlBlocksFormat.SelectSingleNode(string.Format("//{0}/{1}/{2}/{3}", Elements[0],Elements[1],Elements[2],Elements[3]));
            if (row == null)
                return false;
            return !string.IsNullOrEmpty(row.InnerXml);        
        }
    }
}
