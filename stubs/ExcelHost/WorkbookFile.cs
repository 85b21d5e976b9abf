// Stand-in for Excel's workbook file: a small JSON file of sheets, cells (value, formula, number format, comment) and column widths.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Excel = NetOffice.ExcelApi;

namespace ExcelHost
{
    /// <summary>
    /// {"active": "Sheet1", "sheets": [{"name": "Sheet1", "widths": {"A": 12}, "cells": {"A1": {"v": 1.5, "f": "=B1", "nf": "0.00", "c": "comment"}}}]}
    /// </summary>
    public static class WorkbookFile
    {
        /// <summary>Opens the file as a new workbook of the application (a new empty book when path is null).</summary>
        public static Excel.Workbook Open(Excel.Application app, string path)
        {
            Excel.Workbook book = app.Workbooks.Add();
            if (path == null) return book;
            book.Name = Path.GetFileName(path);
            JObject doc = JObject.Parse(File.ReadAllText(path));
            Excel.Worksheet first = (Excel.Worksheet)book.Worksheets[1];
            bool isFirst = true;
            foreach (JObject s in doc["sheets"])
            {
                Excel.Worksheet sh = isFirst ? first : book.Worksheets.Add();
                isFirst = false;
                sh.Name = (string)s["name"];
                foreach (JProperty w in (s["widths"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                    sh.Range(w.Name + "1").ColumnWidth = (double)w.Value;
                foreach (JProperty p in (s["cells"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                {
                    Excel.Range c = sh.Range(p.Name);
                    JObject x = (JObject)p.Value;
                    if (x["nf"] != null) c.NumberFormat = (string)x["nf"];
                    if (x["f"] != null) c.Formula = (string)x["f"];
                    else if (x["v"] is JValue v) c.Value = v.Type == JTokenType.Integer ? Convert.ToDouble(v.Value) : v.Value;
                    if (x["c"] != null) c.AddComment((string)x["c"]);
                }
            }
            string active = (string)doc["active"];
            foreach (Excel.Worksheet sh in book.Worksheets)
                if (sh.Name == active || active == null && sh == first) sh.Activate();
            return book;
        }

        public static void Save(Excel.Workbook book, string path)
        {
            var sheets = new JArray();
            foreach (Excel.Worksheet sh in book.Worksheets)
            {
                var cells = new JObject();
                var widths = new JObject();
                Excel.Range used = sh.UsedRange;
                // Only values, formulas, number formats, comments and column widths are written,
                // so alignment set through Range is lost on reopening, unlike a saved Excel
                // workbook.
                foreach (Excel.Range c in used)
                {
                    var x = new JObject();
                    if (c.HasFormula) x["f"] = (string)c.Formula;
                    else if (c.Value != null) x["v"] = JToken.FromObject(c.Value);
                    string nf = Convert.ToString(c.NumberFormat);
                    if (nf != "General") x["nf"] = nf;
                    if (c.Comment != null) x["c"] = c.Comment.Text();
                    if (x.Count > 0) cells[c.Address.Replace("$", "")] = x;
                }
                foreach (Excel.Range col in used.Rows[1])
                {
                    double w = Convert.ToDouble(col.ColumnWidth);
                    if (w != Excel.Range.StandardWidth) widths[col.Address.Replace("$", "").TrimEnd("0123456789".ToCharArray())] = w;
                }
                sheets.Add(new JObject { ["name"] = sh.Name, ["widths"] = widths, ["cells"] = cells });
            }
            var doc = new JObject { ["active"] = (book.ActiveSheet as Excel.Worksheet)?.Name, ["sheets"] = sheets };
            File.WriteAllText(path, doc.ToString(Formatting.Indented));
        }
    }
}
