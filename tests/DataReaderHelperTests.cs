using System;
using System.Collections.Generic;
using System.Data;
using WelreTro.Data;
using WelreTro.Utils;
using Xunit;

namespace WelreTro.Tests
{
    /// <summary>
    /// The tests share static state (LicenseHelper.Valid and the mapping cache), so they run one
    /// at a time.
    /// </summary>
    [CollectionDefinition("LicenseGate", DisableParallelization = true)]
    public class LicenseGateCollection
    {
    }

    [Collection("LicenseGate")]
    public class DataReaderHelperTests : IDisposable
    {
        public DataReaderHelperTests()
        {
            // Each test begins behind the licence gate, by its own call, with no cached mapping.
            LicenseHelper.Valid = true;
            Cache.Clear();
        }

        public void Dispose()
        {
            LicenseHelper.Valid = false;
        }

        public class Row
        {
            public string Name { get; set; }
            public int UserId { get; set; }
            public long Big { get; set; }
            public DateTime When { get; set; }
            public bool Active { get; set; }
            public double Ratio { get; set; }
            public float Part { get; set; }
            public decimal Money { get; set; }
        }

        public class Pair
        {
            public string First { get; set; }
            public string Second { get; set; }
        }

        public class Skipped
        {
            public string User_Name { get; set; }
            public string Fixed { get; } = "kept";
            public Guid Key { get; set; } = Guid.Empty;
            public string Unmapped { get; set; } = "kept";
        }

        public class TextOnly
        {
            public string Name { get; set; }
        }

        public class IntOnly
        {
            public int UserId { get; set; }
        }

        public class DateOnly
        {
            public DateTime When { get; set; }
        }

        public class BoolOnly
        {
            public bool Active { get; set; }
        }

        private static readonly DateTime When1 = new DateTime(2024, 1, 2, 3, 4, 5);

        private static DataTable RowTable()
        {
            var tb = new DataTable();
            tb.Columns.Add("NAME", typeof(string));
            tb.Columns.Add("User_Id", typeof(int));
            tb.Columns.Add("big", typeof(long));
            tb.Columns.Add("When", typeof(DateTime));
            tb.Columns.Add("active", typeof(int));
            tb.Columns.Add("Ratio", typeof(double));
            tb.Columns.Add("Part", typeof(float));
            tb.Columns.Add("Money", typeof(decimal));
            tb.Rows.Add("a", 7, 1L << 40, When1, 1, 2.5, 1.25f, 3.75m);
            tb.Rows.Add("b", 8, 5L, new DateTime(2023, 12, 31), 2, -0.5, 0f, 0m);
            return tb;
        }

        private static DataTable OneColumn(string name, Type type, params object[] values)
        {
            var tb = new DataTable();
            tb.Columns.Add(name, type);
            foreach (object value in values)
            {
                tb.Rows.Add(value);
            }

            return tb;
        }

        private static DataTable PairTable(string column0, string column1, string value0, string value1)
        {
            var tb = new DataTable();
            tb.Columns.Add(column0, typeof(string));
            tb.Columns.Add(column1, typeof(string));
            tb.Rows.Add(value0, value1);
            return tb;
        }

        private static void AssertFirstRow(Row r)
        {
            Assert.Equal("a", r.Name);
            Assert.Equal(7, r.UserId);
            Assert.Equal(1L << 40, r.Big);
            Assert.Equal(When1, r.When);
            Assert.True(r.Active);
            Assert.Equal(2.5, r.Ratio);
            Assert.Equal(1.25f, r.Part);
            Assert.Equal(3.75m, r.Money);
        }

        // DataTable: columns map to properties by name, without underscores and case.

        [Fact]
        public void Table_MapsColumnsToPropertiesOfEachType()
        {
            List<Row> rows = DataReaderHelper.FromDataTable<Row>(RowTable());

            Assert.Equal(2, rows.Count);
            AssertFirstRow(rows[0]);
            Assert.Equal("b", rows[1].Name);
            Assert.Equal(-0.5, rows[1].Ratio);
        }

        [Fact]
        public void Table_LeavesPropertiesWithoutAUsableColumnAlone()
        {
            // A property name keeps its underscores, so User_Name matches no column; read-only
            // properties and types without a converter (Guid) get no value either.
            var tb = new DataTable();
            tb.Columns.Add("User_Name", typeof(string));
            tb.Columns.Add("Fixed", typeof(string));
            tb.Columns.Add("Key", typeof(Guid));
            tb.Rows.Add("x", "y", Guid.NewGuid());

            Skipped s = DataReaderHelper.FromDataTable<Skipped>(tb)[0];

            Assert.Null(s.User_Name);
            Assert.Equal("kept", s.Fixed);
            Assert.Equal(Guid.Empty, s.Key);
            Assert.Equal("kept", s.Unmapped);
        }

        [Fact]
        public void Table_ColumnsThatNormaliseAlikeThrow()
        {
            var tb = PairTable("User_Id", "userid", "1", "2");

            Assert.Throws<ArgumentException>(() => DataReaderHelper.FromDataTable<IntOnly>(tb));
        }

        [Fact]
        public void Table_NullOrEmptyGivesEmptyList()
        {
            Assert.Empty(DataReaderHelper.FromDataTable<Row>(null));
            Assert.Empty(DataReaderHelper.FromDataTable<Row>(OneColumn("Name", typeof(string))));
        }

        [Fact]
        public void Table_EachLayoutOfATypeMapsByItsOwnColumns()
        {
            DataReaderHelper.FromDataTable<Pair>(PairTable("First", "Second", "1", "2"));

            // The same columns in the other order, then fewer columns, after the first table.
            Pair p = DataReaderHelper.FromDataTable<Pair>(PairTable("Second", "First", "2", "1"))[0];
            Pair q = DataReaderHelper.FromDataTable<Pair>(OneColumn("Second", typeof(string), "2"))[0];

            Assert.Equal("1", p.First);
            Assert.Equal("2", p.Second);
            Assert.Null(q.First);
            Assert.Equal("2", q.Second);
        }

        // DataTable: the null and type rules of each converter.

        [Fact]
        public void Table_NullTextBecomesEmptyString()
        {
            TextOnly t = DataReaderHelper.FromDataTable<TextOnly>(OneColumn("Name", typeof(string), DBNull.Value))[0];

            Assert.Equal(string.Empty, t.Name);
        }

        [Fact]
        public void Table_NullNumbersAndDatesAreSkipped()
        {
            DataTable tb = RowTable();
            tb.Rows.Add(tb.NewRow());

            List<Row> rows = DataReaderHelper.FromDataTable<Row>(tb);

            Assert.Equal(3, rows.Count);
            AssertFirstRow(rows[0]);
            Assert.Equal(0, rows[2].UserId);
            Assert.Equal(0L, rows[2].Big);
            Assert.Equal(default(DateTime), rows[2].When);
            Assert.Equal(0.0, rows[2].Ratio);
            Assert.Equal(0f, rows[2].Part);
            Assert.Equal(0m, rows[2].Money);
        }

        [Fact]
        public void Table_DateTimeMustAlreadyBeADateTime()
        {
            Assert.Throws<InvalidCastException>(() =>
                DataReaderHelper.FromDataTable<DateOnly>(OneColumn("When", typeof(string), "2024-01-02")));
        }

        [Fact]
        public void Table_BoolIsTrueForTextOneOrABooleanTrue()
        {
            List<BoolOnly> rows = DataReaderHelper.FromDataTable<BoolOnly>(
                OneColumn("Active", typeof(string), "1", "True", "0", DBNull.Value));
            List<BoolOnly> flags = DataReaderHelper.FromDataTable<BoolOnly>(
                OneColumn("Active", typeof(bool), true, false));

            Assert.Equal(new[] {true, false, false, false}, rows.ConvertAll(r => r.Active).ToArray());
            Assert.Equal(new[] {true, false}, flags.ConvertAll(r => r.Active).ToArray());
        }

        // DbDataReader.

        [Fact]
        public void Reader_MapsColumnsToPropertiesOfEachType()
        {
            List<Row> rows = DataReaderHelper.FromReader<Row>(RowTable().CreateDataReader());

            Assert.Equal(2, rows.Count);
            AssertFirstRow(rows[0]);
            // A number column is read as Int32, and any number but 1 is false; a boolean column
            // gives its own value.
            Assert.False(rows[1].Active);
            List<BoolOnly> flags = DataReaderHelper.FromReader<BoolOnly>(
                OneColumn("Active", typeof(bool), true, false).CreateDataReader());
            Assert.Equal(new[] {true, false}, flags.ConvertAll(r => r.Active).ToArray());
        }

        [Fact]
        public void Reader_NullIsSkippedButOtherTypesAreNotConverted()
        {
            DataTable tb = RowTable();
            tb.Rows.Add(tb.NewRow());

            List<Row> rows = DataReaderHelper.FromReader<Row>(tb.CreateDataReader());

            Assert.Equal(3, rows.Count);
            AssertFirstRow(rows[0]);
            Assert.Null(rows[2].Name);
            Assert.Equal(0, rows[2].UserId);
            Assert.Equal(default(DateTime), rows[2].When);
            Assert.False(rows[2].Active);
            // A column of another type is not converted: it throws when read.
            Assert.Throws<InvalidCastException>(() =>
                DataReaderHelper.FromReader<IntOnly>(OneColumn("UserId", typeof(string), "42").CreateDataReader()));
        }

        [Fact]
        public void Reader_EachLayoutOfATypeMapsByItsOwnColumns()
        {
            DataReaderHelper.FromReader<Pair>(PairTable("First", "Second", "1", "2").CreateDataReader());

            Pair p = DataReaderHelper.FromReader<Pair>(PairTable("Second", "First", "2", "1").CreateDataReader())[0];
            Pair q = DataReaderHelper.FromReader<Pair>(OneColumn("Second", typeof(string), "2").CreateDataReader())[0];

            Assert.Equal("1", p.First);
            Assert.Equal("2", p.Second);
            Assert.Null(q.First);
            Assert.Equal("2", q.Second);
        }

        [Fact]
        public void Reader_KeepsAMappingApartFromTheTables()
        {
            DataReaderHelper.FromDataTable<Pair>(PairTable("First", "Second", "1", "2"));

            Pair p = DataReaderHelper.FromReader<Pair>(PairTable("Second", "First", "2", "1").CreateDataReader())[0];

            Assert.Equal("1", p.First);
            Assert.Equal("2", p.Second);
        }

        [Fact]
        public void Reader_ObjectFromReaderReadsTheCurrentRowAndFromReaderTheRest()
        {
            DataTableReader dr = RowTable().CreateDataReader();
            Assert.True(dr.Read());

            AssertFirstRow(DataReaderHelper.ObjectFromReader<Row>(dr));
            List<Row> rest = DataReaderHelper.FromReader<Row>(dr);

            Assert.Equal("b", Assert.Single(rest).Name);
            Assert.False(dr.Read());
        }

        [Fact]
        public void Reader_NoRowsGivesEmptyList()
        {
            Assert.Empty(DataReaderHelper.FromReader<Row>(OneColumn("Name", typeof(string)).CreateDataReader()));
        }

        [Fact]
        public void ClosedGate_MapsNothing()
        {
            LicenseHelper.Valid = false;

            Assert.Empty(DataReaderHelper.FromDataTable<Row>(RowTable()));
            Assert.Empty(DataReaderHelper.FromReader<Row>(RowTable().CreateDataReader()));
            DataTableReader dr = RowTable().CreateDataReader();
            dr.Read();
            Assert.Null(DataReaderHelper.ObjectFromReader<Row>(dr));
        }
    }
}
