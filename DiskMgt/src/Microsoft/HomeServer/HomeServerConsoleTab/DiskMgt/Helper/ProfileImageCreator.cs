/*
 * Draws images for the disk management console: small colour swatches for chart keys, a pie chart
 * of storage usage, and a line chart of usage history. The swatch method maps a profile type to a
 * primary, highlight and border colour, then paints a 45-degree gradient box with a one-pixel
 * border. The pie and history methods each build a ZedGraph pane of the requested size, add slices
 * or curves from the given data, call AxisChange and render the pane to an image. The history
 * chart keeps only the last 15 days, scales its values with a byte formatter chosen from the
 * largest value, and uses three private helpers to choose its axis layout. Each call returns a new
 * image that the caller owns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Helper {
    using JalraNo.DiskMgt.Common;
    using JalraNo.DiskMgt.Common.Helper;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;

    internal static class ProfileImageCreator {
        #region Enums

        /// <summary>
        /// Picks the colour set for a swatch in GetProfileImage; Blank has no case there and falls
        /// to the default branch, giving an all-white box.
        /// </summary>
        internal enum eProfileType {
            /// <summary>
            /// Don't use.
            /// </summary>
            Blank,
            ///// <summary>
            ///// Identifies a normal volume (no problems)
            ///// </summary>
            Normal,
            ///// <summary>
            ///// Identifies a volume with some problems (health)
            ///// </summary>
            Warning,
            ///// <summary>
            ///// Identifies a volume with critical problems (health)
            ///// </summary>
            Critical,
            ///// <summary>
            ///// Identifies a volumes vss storage space
            ///// </summary>
            Vss,
            ///// <summary>
            ///// Identifies all backup storage space
            ///// </summary>
            Backup,
            ///// <summary>
            ///// Identifies a drives free space
            ///// </summary>
            Free,

            /// <summary>
            /// The three Capacity types give a white box whose only colour is the border of the
            /// matching status.
            /// </summary>
            CapacityNormal,

            CapacityWarning,

            CapacityCritical
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a new bitmap of the key size, which the caller must dispose; the switch only
        /// picks colours and all types share the same drawing steps below.
        /// </summary>
        internal static Image GetProfileImage(eProfileType type) {
            Image profile_image = new Bitmap(Constants.PieChartKeySize.Width, Constants.PieChartKeySize.Height);

            Color color_primary;
            Color color_highlight;
            Color color_border;

            switch (type) {
                case eProfileType.Normal:
                    color_primary = Constants.ColorNormal;
                    color_highlight = Constants.ColorNormalHighlight;
                    color_border = Constants.ColorNormalBorder;
                    break;
                case eProfileType.Warning:
                    color_primary = Constants.ColorWarning;
                    color_highlight = Constants.ColorWarningHighlight;
                    color_border = Constants.ColorWarningBorder;
                    break;
                case eProfileType.Critical:
                    color_primary = Constants.ColorCritical;
                    color_highlight = Constants.ColorCriticalHighlight;
                    color_border = Constants.ColorCriticalBorder;
                    break;
                case eProfileType.Vss:
                    color_primary = Constants.ColorVss;
                    color_highlight = Constants.ColorVssHighlight;
                    color_border = Constants.ColorVssBorder;
                    break;
                case eProfileType.Backup:
                    color_primary = Constants.ColorBackup;
                    color_highlight = Constants.ColorBackupHighlight;
                    color_border = Constants.ColorBackupBorder;
                    break;
                case eProfileType.Free:
                    color_primary = Constants.ColorFree;
                    color_highlight = Constants.ColorFreeHighlight;
                    color_border = Constants.ColorFreeBorder;
                    break;
                case eProfileType.CapacityNormal:
                    color_primary = Color.White;
                    color_highlight = Color.White;
                    color_border= Constants.ColorNormalBorder;
                    break;
                case eProfileType.CapacityWarning:
                    color_primary = Color.White;
                    color_highlight = Color.White;
                    color_border = Constants.ColorWarningBorder;
                    break;
                case eProfileType.CapacityCritical:
                    color_primary = Color.White;
                    color_highlight = Color.White;
                    color_border = Constants.ColorCriticalBorder;
                    break;
                default:
                    color_primary = Color.White;
                    color_highlight = Color.White;
                    color_border = Color.White;
                    break;
            }

            using (Graphics g = Graphics.FromImage(profile_image)) {
                // The gradient runs at 45 degrees from the primary to the highlight colour across
                // the whole bitmap; for the Capacity and default types both are white, so the fill
                // is flat white.
                using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, profile_image.Width, profile_image.Height), color_primary, color_highlight, 45)) {
                    g.FillRectangle(brush, 0, 0, profile_image.Width, profile_image.Height);
                }

                using (Pen pen = new Pen(color_border, 1)) {
                    // A one-pixel pen outlines one pixel past the rectangle's width and height, so
                    // the size is reduced by one to keep the right and bottom edges inside the
                    // bitmap.
                    g.DrawRectangle(pen, new Rectangle(0, 0, profile_image.Width - 1, profile_image.Height - 1));
                }
            }

            return profile_image;
        }

        /// <summary>
        /// Builds a borderless pie with no title or legend from the slices of pie and renders it at
        /// Width by Height.
        /// </summary>
        internal static Image GetUsageImage(StorageUsagePie pie, int Width, int Height) {
            System.Drawing.PointF locf = new System.Drawing.PointF(0F, 0F);

            ZedGraph.GraphPane pane;
            ZedGraph.Chart chart;

            pane = new ZedGraph.GraphPane(new RectangleF(locf, new SizeF(Width, Height)), String.Empty, String.Empty, string.Empty);

            chart = pane.Chart;

            // The chart area starts 10 pixels before the image and is 20 pixels larger,
            // overhanging every edge by 10 so the pie fills more of the image; with Width 200 it
            // spans from -10 to 210.
            chart.Rect = new RectangleF(new PointF(-10, -10), new SizeF(Width + 20, Height + 20));

            pane.IsFontsScaled = false;
            pane.IsPenWidthScaled = false;
            pane.Border.IsVisible = false;

            // No Title / Legend
            pane.Title.IsVisible = false;
            pane.Legend.IsVisible = false;

            ZedGraph.PieItem piece;

            // Each slice passes its value, colours, fade angle, displacement and title straight to
            // ZedGraph and then gets its own one-pixel border colour.
            foreach (StorageUsagePieSlice slice in pie) {
                piece = pane.AddPieSlice(slice.Value, slice.Color, slice.ColorHighlight, slice.FadeAngle, slice.Displacement, slice.Title);
                piece.Border.Color = slice.ColorBorder;
                piece.Border.Width = 1;

                // Only slices whose Percentage exceeds 8 show their title as a label, so small
                // slices do not crowd the pie; a slice at 8 or below, such as one at 5, gets no
                // label.
                if (pie.Percentage(slice) > 8) {
                    piece.LabelDetail.FontSpec = new ZedGraph.FontSpec("Tahoma", 10, Color.FromArgb(50, 50, 50), false, false, false);
                    piece.LabelDetail.FontSpec.Border.IsVisible = false;
                    piece.LabelDetail.FontSpec.Fill = new ZedGraph.Fill(Color.Transparent);

                    piece.LabelType = ZedGraph.PieLabelType.Name;
                } else {
                    piece.LabelType = ZedGraph.PieLabelType.None;
                }
            }

            // AxisChange recalculates the pane layout from the added items and must run before the
            // image is taken.
            pane.AxisChange();

            return pane.GetImage(true);
        }

        /// <summary>
        /// Draws one line per dataset, named by its key, from date-to-bytes pairs, limited to the
        /// last 15 days; an empty dictionary or one with at most one entry in total gets a NoData
        /// chart.
        /// </summary>
        internal static Image GetHistoryImage(Dictionary<string, Dictionary<DateTime, long>> DataList, int Width, int Height) {
            // The unit is chosen from the largest value in every dataset, including points that
            // the 15-day window later drops.
            JalraNo.DiskMgt.Common.Helper.Byte formatter = ByteFormatter.GetByteFormatter(MaximumValue(DataList));

            System.Drawing.PointF locf = new System.Drawing.PointF(0F, 0F);

            ZedGraph.GraphPane pane;
            ZedGraph.Chart chart;

            pane = new ZedGraph.GraphPane(new RectangleF(locf, new SizeF(Width, Height)), String.Empty, String.Empty, string.Empty);

            chart = pane.Chart;

            pane.IsFontsScaled = false;
            pane.IsPenWidthScaled = false;
            pane.Border.IsVisible = false;

            // No Title
            pane.Title.IsVisible = false;

            // Fills the chart background with a 45-degree gradient from WhiteSmoke to white.
            chart.Fill = new ZedGraph.Fill(new Color[] { Color.WhiteSmoke, Color.White }, 45);

            pane.Legend.Position = ZedGraph.LegendPos.BottomCenter;
            pane.Legend.Border.IsVisible = false;

            // Day units and automatic steps are the defaults; the short-span branch below replaces
            // them with hour units.
            pane.XAxis.Type = ZedGraph.AxisType.Date;
            pane.XAxis.Scale.MinorStep = 1;
            pane.XAxis.Scale.MinorUnit = ZedGraph.DateUnit.Day;
            pane.XAxis.Scale.MajorUnit = ZedGraph.DateUnit.Day;

            pane.XAxis.Scale.FontSpec.Size = 10;
            pane.XAxis.Scale.FontSpec.Family = "Tahoma";
            pane.XAxis.Scale.FontSpec.FontColor = Color.FromArgb(100, 100, 100);

            pane.XAxis.Scale.MajorStepAuto = true;
            pane.XAxis.Scale.MinAuto = true;
            pane.XAxis.Scale.MaxAuto = true;
            // Zero grace keeps the date axis from padding past the first and last plotted points.
            pane.XAxis.Scale.MinGrace = 0;
            pane.XAxis.Scale.MaxGrace = 0;

            pane.XAxis.MajorTic.IsOpposite = false;
            pane.XAxis.MajorTic.Color = Color.FromArgb(50, 50, 50);

            pane.XAxis.MinorTic.IsOpposite = false;
            pane.XAxis.MinorTic.Color = Color.FromArgb(100, 100, 100);


            // The axis title names the unit the formatter chose, so it matches the scaled values
            // plotted below.
            pane.YAxis.Title.Text = string.Format(Properties.Resources.StringFormatVolumeUsage, formatter.ShortName);
            pane.YAxis.Title.FontSpec.Size = 11;
            pane.YAxis.Title.FontSpec.Family = "Tahoma";
            pane.YAxis.Title.FontSpec.FontColor = Color.FromArgb(17, 42, 74);
            pane.YAxis.Scale.FontSpec.Size = 10;
            pane.YAxis.Scale.FontSpec.Family = "Tahoma";
            pane.YAxis.Scale.FontSpec.FontColor = Color.FromArgb(100, 100, 100);

            pane.YAxis.MajorTic.Color = Color.FromArgb(50, 50, 50);

            pane.YAxis.MinorTic.IsAllTics = false;

            pane.YAxis.MajorGrid.IsVisible = true;
            pane.YAxis.MajorGrid.DashOff = 1;
            pane.YAxis.MajorGrid.Color = Color.FromArgb(139, 174, 205);

            // Five line styles that are handed out one per curve, in this order, to tell curves
            // apart when several are drawn.
            List<System.Drawing.Drawing2D.DashStyle> dashStyles = new List<System.Drawing.Drawing2D.DashStyle>();

            dashStyles.Add(System.Drawing.Drawing2D.DashStyle.Solid);
            dashStyles.Add(System.Drawing.Drawing2D.DashStyle.Dot);
            dashStyles.Add(System.Drawing.Drawing2D.DashStyle.Dash);
            dashStyles.Add(System.Drawing.Drawing2D.DashStyle.DashDot);
            dashStyles.Add(System.Drawing.Drawing2D.DashStyle.DashDotDot);

            foreach (KeyValuePair<string, Dictionary<DateTime, long>> dataset in DataList) {
                ZedGraph.PointPairList plist = new ZedGraph.PointPairList();

                foreach (KeyValuePair<DateTime, long> keyvalue in dataset.Value) {
                    // Keeps only points strictly later than 15 days before now and not later than
                    // now; a point exactly 15 days old or one in the future is dropped.
                    if (keyvalue.Key > DateTime.Now.Subtract(new TimeSpan(15, 0, 0, 0)) && keyvalue.Key <= DateTime.Now) {
                        plist.Add((double)new ZedGraph.XDate(keyvalue.Key.ToOADate()), keyvalue.Value * formatter.Divisor);
                    }
                }

                // Dictionary order is not date order, so points are sorted by X before the line is
                // drawn.
                plist.Sort(ZedGraph.SortType.XValues);

                ZedGraph.LineItem curve;
                // Every curve is a black line with no symbols; its key becomes the legend text and
                // the dash style is the only thing that tells curves apart.
                curve = pane.AddCurve(dataset.Key, plist, Color.Black, ZedGraph.SymbolType.None);
                curve.Label.FontSpec = new ZedGraph.FontSpec("Tahoma", 10, Color.FromArgb(100, 100, 100), false, false, false);
                curve.Label.FontSpec.Border.IsVisible = false;

                curve.Line.IsAntiAlias = true;
                // Fills the area under each line with a vertical gradient that fades to
                // transparent.
                curve.Line.Fill = new ZedGraph.Fill(new Color[] { Color.WhiteSmoke, Color.White, Color.Transparent }, 90f);

                // A single series stays on its default style; with several, each curve takes and
                // removes the first remaining style, so curves after the fifth get no style
                // assigned here.
                if (DataList.Count > 1) {
                    if (dashStyles.Count >= 1) {
                        curve.Line.Style = dashStyles[0];
                        dashStyles.RemoveAt(0);
                    }
                }
            }

            pane.CurveList.Sort(ZedGraph.SortType.XValues, 0);


            // CountDates counts all entries, not just those in the 15-day window, so one stored
            // point in total is enough to show NoData, while several old points outside the window
            // leave the chart empty without the label.
            if (CountDates(DataList) <= 1) {
                // With no data for the automatic range, the axis is fixed to the last 15 days so
                // the empty chart still shows a date scale.
                pane.XAxis.Scale.MaxAuto = false;
                pane.XAxis.Scale.MinAuto = false;
                pane.XAxis.Scale.Max = DateTime.Now.ToOADate();
                pane.XAxis.Scale.Min = DateTime.Now.Subtract(new TimeSpan(15, 0, 0, 0, 0)).ToOADate();

                ZedGraph.TextObj label;
                // The label is placed by chart fraction, so 0.5, 0.5 centres it whatever the axis
                // range is.
                label = new ZedGraph.TextObj(Properties.Resources.NoData, 0.5, 0.5, ZedGraph.CoordType.ChartFraction);
                label.Location.AlignH = ZedGraph.AlignH.Center;
                label.Location.AlignV = ZedGraph.AlignV.Center;
                label.FontSpec.Border.IsVisible = true;
                label.FontSpec.Border.Color = Color.Black;
                label.FontSpec.Fill = new ZedGraph.Fill(Color.White);
                label.FontSpec.StringAlignment = StringAlignment.Center;
                pane.GraphObjList.Add(label);
            } else if (CountDays(DataList) <= 6) {
                pane.XAxis.Scale.MinorStepAuto = false;
                pane.XAxis.Scale.MajorStepAuto = false;
                pane.XAxis.Scale.Format = "dd-MMM";

                pane.XAxis.Scale.MajorUnit = ZedGraph.DateUnit.Hour;
                pane.XAxis.Scale.MajorStep = 24;

                pane.XAxis.Scale.MinorUnit = ZedGraph.DateUnit.Hour;
                pane.XAxis.Scale.MinorStep = 12;
            }

            pane.AxisChange();

            return pane.GetImage(true);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Returns the longest span, in whole days, between the earliest and latest date of any
        /// dataset; for keys at day 1, 3 and 8 it gives 7. Datasets with two or fewer dates count
        /// as 0, and TimeSpan.Days truncates, so 6 days 23 hours gives 6.
        /// </summary>
        private static long CountDays(Dictionary<string, Dictionary<DateTime, long>> DataList) {
            long retVal = 0;

            foreach (KeyValuePair<string, Dictionary<DateTime, long>> dataset in DataList) {
                List<DateTime> list = new List<DateTime>();
                list.AddRange(dataset.Value.Keys);
                list.Sort();

                if (list.Count > 2) {
                    long myDays = (list[list.Count - 1] - list[0]).Days;

                    if (myDays > retVal) {
                        retVal = myDays;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns the largest value in any dataset, or 0 when there are no values or none is above
        /// zero.
        /// </summary>
        private static long MaximumValue(Dictionary<string, Dictionary<DateTime, long>> DataList) {
            long retVal = 0;

            foreach (KeyValuePair<string, Dictionary<DateTime, long>> dataset in DataList) {
                foreach (long myValue in dataset.Value.Values) {
                    if (myValue > retVal) {
                        retVal = myValue;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sums the entry counts of all datasets, so the same date in two series counts twice.
        /// </summary>
        private static long CountDates(Dictionary<string, Dictionary<DateTime, long>> DataList) {
            long retVal = 0;

            foreach (KeyValuePair<string, Dictionary<DateTime, long>> dataset in DataList) {
                retVal += dataset.Value.Count;
            }

            return retVal;
        }

        #endregion
    }
}
