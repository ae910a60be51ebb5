/*
 * Checks the Magneto and Labradar report classes: importing a Magneto CSV export under a German
 * culture, computing statistics over active shots, converting bullet weight and mean speed into
 * power factor, energy and Mindestimpuls, and parsing Labradar shot rows and track lines.
 * Statistic tests build shot lists directly and call CalcData, and ballistic tests set unit,
 * weight and mean speed before calling CalcFaktor, so each step is checked without reading a file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LabradarView.Code;
using Xunit;

namespace LabradarView.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Builds a MagnetoShot from a two-field row, shot number then speed, and then sets Active,
        /// so inactive shots can be mixed into a series.
        /// </summary>
        private static MagnetoShot Shot(int number, int v0, bool active = true)
        {
            var shot = new MagnetoShot();
            shot.ReadValues(new[] { number.ToString(), v0.ToString() });
            shot.Active = active;
            return shot;
        }

        [Fact]
        public void MagnetoSeriesIsImportedAndComputedOnAGermanSystem()
        {
            // A fresh folder per run keeps parallel or repeated runs apart, and the finally block
            // below removes it.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "series.csv");
            File.WriteAllLines(file, new[]
            {
                "Synced on:,2024-05-01",
                "Series,3,Shots:,3",
                "Notes,Testladung",
                "----",
                "Min,340.5,Max,360.5",
                "Avg,350.2,SD,10.1",
                "ES,20.5",
                "----",
                "Shot,Speed,Unit",
                "1,340,m/s",
                "2,350,m/s",
                "3,360,m/s",
            });
            CultureInfo culture = CultureInfo.CurrentCulture;
            // In de-DE the dot is a group separator, so a culture-bound parse of "340.5" would
            // give 3405; the expected 340.5 checks that reading does not depend on this culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var report = new MagnetoReport();
            try
            {
                Assert.True(report.ReadFileData(file));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                Directory.Delete(folder, true);
            }
            // Runs after the file is deleted and the culture restored, so the calculation works
            // only from data already read.
            report.CalcData();

            Assert.Equal(folder, report.ReportFolder);
            Assert.Equal("3", report.SeriesNo);
            Assert.Equal(3, report.TotalNumberOfShots);
            Assert.Equal("Testladung", report.Notes);
            Assert.Equal("m/s", report.UnitVelocity);
            // These are the summary values as written in the file, kept apart from the ones
            // computed below.
            Assert.Equal(new[] { 340.5, 360.5, 350.2, 10.1, 20.5 },
                new[] { report.StatsLowest, report.StatsHighest, report.StatsAverage, report.StatsStdDev, report.StatsExtSpread });
            Assert.Equal(new[] { 1, 2, 3 }, report.Shots.ConvertAll(s => s.ShotNumber));
            Assert.Equal(3, report.TotalNumberOfShotsCalc);
            // Speeds 340, 350 and 360 give mean 350 and spread 20; deviations of -10, 0 and 10
            // give 200 / (3 - 1) = 100, so the standard deviation is 10, not the file's 10.1.
            Assert.Equal(new double[] { 350, 360, 340, 20, 10 },
                new[] { report.StatsAverageCalc, report.StatsHighestCalc, report.StatsLowestCalc, report.StatsExtSpreadCalc, report.StatsStdDevCalc });
            // With speeds from 340 to 360, the expected track range runs from 20 below the lowest
            // to 10 above the highest.
            Assert.Equal(320, report.TrackMin);
            Assert.Equal(370, report.TrackMax);
        }

        [Fact]
        public void NonReportFileIsNotRead()
        {
            // A name that is not a readable report gives false instead of an exception.
            Assert.False(new MagnetoReport().ReadFileData("notes.txt"));
        }

        [Fact]
        public void StatisticsCountActiveShotsAndTakeTheFirstTrackSample()
        {
            var tracked = Shot(1, 300);
            tracked.Tracks = new List<LabReportShotTrack> { new LabReportShotTrack(0, 310, 0), new LabReportShotTrack(0.1, 305, 10) };
            // The third shot is inactive, so its 999 must not reach any statistic.
            var report = new MagnetoReport { Shots = new List<AbstractShot> { tracked, Shot(2, 330), Shot(3, 999, false) } };

            report.CalcData();

            Assert.Equal(2, report.TotalNumberOfShotsCalc);
            // The tracked shot counts with its first track sample, 310, instead of its V0 of 300,
            // so 310 and 330 give mean 320.
            Assert.Equal(320, report.StatsAverageCalc);
            Assert.Equal(330, report.StatsHighestCalc);
            Assert.Equal(310, report.StatsLowestCalc);
            Assert.Equal(20, report.StatsExtSpreadCalc);
            // Deviations of ±10 give 200 / (2 - 1) = 200, whose root 14.142… must come out rounded
            // to 14.14 for exact equality.
            Assert.Equal(14.14, report.StatsStdDevCalc);
        }

        [Fact]
        public void BallisticsInMetresPerSecondFromGrams()
        {
            var report = new MagnetoReport { UnitVelocity = "m/s", BulletWeightGramm = 8, StatsAverageCalc = 350 };

            report.CalcFaktor();

            Assert.Equal(8 * 15.43, report.BulletWeightGrain, 6);
            Assert.Equal(8, report.BulletWeightGramm, 6);
            // 8 g is 123.44 grains and 350 m/s is 1148.35 ft/s, so the power factor is 123.44 ×
            // 1148.35 / 1000 ≈ 141.75.
            Assert.Equal(8 * 15.43 * 350 * 3.281 / 1000, report.PowerFactor, 6);
            // 0.008 kg × 350² / 2 = 490 joules.
            Assert.Equal(490, report.Energy, 6);
            // 8 g × 350 m/s / 10 = 280.
            Assert.Equal(280, report.Mindestimpuls, 6);
        }

        [Fact]
        public void BallisticsInFeetPerSecondFromGrains()
        {
            var report = new MagnetoReport { UnitVelocity = "ft/s", BulletWeightGrain = 124, StatsAverageCalc = 1148.35 };

            report.CalcFaktor();

            // 124 grains is about 8.036 g and 1148.35 ft/s is exactly 350 m/s, so energy ≈ 492.2
            // and Mindestimpuls ≈ 281.3, both computed in grams and metres per second.
            double gramm = 124 / 15.43;
            double metresPerSecond = 1148.35 / 3.281;
            Assert.Equal(gramm, report.BulletWeightGramm, 6);
            // In ft/s the power factor uses grains and the given speed directly: 124 × 1148.35 /
            // 1000 ≈ 142.40.
            Assert.Equal(124 * 1148.35 / 1000, report.PowerFactor, 6);
            Assert.Equal(gramm / 1000 * metresPerSecond * metresPerSecond / 2, report.Energy, 6);
            Assert.Equal(gramm * metresPerSecond / 10, report.Mindestimpuls, 6);
        }

        [Fact]
        public void LabradarTrackLinesAreParsed()
        {
            // Each line is split on the separator passed in, and a "-" in the last field reads as
            // an SNR of 0.
            var first = new LabReportShotTrack("0.00;350.5;0.00;-", ';');
            var later = new LabReportShotTrack("0.01,349.25,3.50,12.5", ',');

            Assert.Equal(new[] { 0, 350.5, 0, 0 }, new[] { first.Time, first.Velo, first.Dist, first.SNR });
            Assert.Equal(new[] { 0.01, 349.25, 3.5, 12.5 }, new[] { later.Time, later.Velo, later.Dist, later.SNR });
        }

        [Fact]
        public void LabradarShotRowIsRead()
        {
            var shot = new LabReportShot();

            // The first seven fields give the shot number and V0 to V50, the trailing field is not
            // read as a speed, and the shot stays active.
            shot.ReadValues(new[] { "7", "350", "345", "340", "335", "330", "325", "x" });

            Assert.Equal(7, shot.ShotNumber);
            Assert.Equal(new double[] { 350, 345, 340, 335, 330, 325 }, new[] { shot.V0, shot.V10, shot.V20, shot.V30, shot.V40, shot.V50 });
            Assert.True(shot.Active);
        }

        [Fact]
        public void TrackDataStopsAtTheDistanceLimit()
        {
            var shot = new LabReportShot { Tracks = new List<LabReportShotTrack> { new LabReportShotTrack(0, 350, 0), new LabReportShotTrack(0.1, 345, 25), new LabReportShotTrack(0.2, 340, 30) } };

            // Samples up to and including distance 25 are kept, keyed by distance with velocity as
            // value, and the one at 30 is dropped; a shot whose track list was never set gives an
            // empty result.
            Assert.Equal(new Dictionary<double, double> { { 0, 350 }, { 25, 345 } }, shot.GetTrackData(25));
            Assert.Empty(new LabReportShot().GetTrackData(100));
        }

        [Fact]
        public void TrackRangeCoversActiveShotsOnly()
        {
            var active = new LabReportShot { Active = true, Tracks = new List<LabReportShotTrack> { new LabReportShotTrack(0, 350.4, 0), new LabReportShotTrack(0.1, 340, 10) } };
            var inactive = new LabReportShot { Active = false, Tracks = new List<LabReportShotTrack> { new LabReportShotTrack(0, 500, 0) } };
            var untracked = new LabReportShot { Active = true };
            var report = new LabReport { Shots = new List<AbstractShot> { active, inactive, untracked } };

            // The inactive shot's 500 and the untracked active shot must leave the range alone, so
            // only the samples 340 and 350.4 set the limits of 320 and 360.
            report.CalcTrackMinMax();

            Assert.Equal(360, report.TrackMax);
            Assert.Equal(320, report.TrackMin);
        }
    }
}
