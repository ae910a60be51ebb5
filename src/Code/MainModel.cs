/*
 * Loads every subfolder of a folder as a report folder and keeps the resulting reports together
 * with chart Y bounds. Within a folder, images, notes.txt and the shot selection file are
 * remembered and attached whether they come before or after the report file. Files ending in .lbr
 * are skipped, and every remaining file is offered to the report reader, which rejects unsuitable
 * names. The reader is MagnetoReport when the folder path ends in "magneto" (case-sensitive) and
 * LabReport otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text;

using aBasics.WpfBasics;
using System.IO;

namespace LabradarView.Code
{
	class MainModel
	{
		internal const string NOTES_FILE = "notes.txt";
		internal const string SHOT_SELECTION_FILE = "shotSelection.txt";
		internal List<AbstractReport> AllReports;
		internal AbstractReport CurrentReport;
		/// <summary>
		/// Defaults kept until a load finds at least one report.
		/// </summary>
		internal int MaxY = 1000;
		internal int MinY = 100;
		public void Load(string folder)
		{
			try
			{
				AllReports = new List<AbstractReport>();
				DirectoryInfo di = new DirectoryInfo(folder);
				bool isMagneto = folder.EndsWith("magneto");
				double max = 0.0;
				// Starting at 1000, so a folder whose lowest values all exceed 1000 still gives
				// MinY 950.
				double min = 1000.0;

				foreach (DirectoryInfo dirInfo in di.GetDirectories())
				{
					System.Windows.Media.ImageSource image = null;
					string imageFilename = null;

					string shotSelection = null;

					string notes = null;
					AbstractReport report = null;
					// Files arrive in GetFiles order; attachments found after a report go only to
					// the most recent report of that folder.
					foreach (FileInfo fileInfo in dirInfo.GetFiles())
					{
						if (fileInfo.Name.ToLower().EndsWith(".lbr"))
						{
							continue;
						}
						if (fileInfo.Name.ToLower().EndsWith(".jpg") || fileInfo.Name.ToLower().EndsWith(".png"))
						{
							image = aBasics.WpfBasics.Images.ImageSourceFromFile(fileInfo.FullName);
							imageFilename = fileInfo.Name;
							if (report != null)
							{
								report.Image = image;
								report.ImageFilename = imageFilename;
							}
							continue;
						}
						if (fileInfo.Name.ToLower().EndsWith(NOTES_FILE))
						{
							notes = File.ReadAllText(fileInfo.FullName, Encoding.UTF8);
							if (report != null)
							{
								report.Notes = notes;
							}
							continue;
						}
						if (fileInfo.Name.ToLower().EndsWith(SHOT_SELECTION_FILE.ToLower()))
						{
							shotSelection = File.ReadAllText(fileInfo.FullName, Encoding.UTF8);
							if (report?.Shots != null)
							{
								report.SetShotSelection(shotSelection);
							}
							continue;
						}
						try
						{
							AbstractReport readReport;
							if (isMagneto)
							{
								readReport = new MagnetoReport();
							}
							else
							{
								readReport = new LabReport();
							}
							if (!readReport.ReadFileData(fileInfo.FullName))
							{
								continue;
							}
							report = readReport;
							report.CalcData();
							// Bounds use the header statistics, not the recomputed ones.
							if (report.StatsHighest > max)
							{
								max = report.StatsHighest;
							}
							if (report.StatsLowest < min)
							{
								min = report.StatsLowest;
							}
							if (image != null)
							{
								report.Image = image;
								report.ImageFilename = imageFilename;
							}
							if (!string.IsNullOrEmpty(notes))
							{
								report.Notes = notes;
							}
							if (!string.IsNullOrEmpty(shotSelection))
							{
								report.SetShotSelection(shotSelection);
							}
							// SetShotSelection returns at once on null or blank text.
							report.SetShotSelection(shotSelection);
							AllReports.Add(report);
						}
						catch (Exception ex)
						{
							// A failing file is reported and skipped; loading continues with the
							// next file.
							System.Windows.MessageBox.Show("Fehler beim Laden von Report: " + ex.Message + " überspringe die Datei " + fileInfo.FullName + ".");
						}
					}
				}
				if (AllReports.Count > 0)
				{
					CurrentReport = AllReports[0];
					// Rounds to whole hundreds with 50 extra below, e.g. 1185 and 1120 give 1200
					// and 1050.
					MaxY = (int)Math.Ceiling(max / 100) * 100;
					MinY = (int)Math.Floor(min / 100) * 100 - 50;
				}
			}
			catch (Exception ex)
			{
				System.Windows.MessageBox.Show("Es ist ein Fehler beim Laden aufgetreten! Meldung: " + ex.Message);
			}
		}
	}
}
