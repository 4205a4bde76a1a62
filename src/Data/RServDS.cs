/*
 * Defines a typed DataSet with one table, Reports, whose rows hold an ID, a ParentID naming
 * another row's ID, an image index, a name, a path and a description. The table overrides row
 * creation, so both NewRow and NewReportsRow give ReportsRow objects. Each row reads and writes
 * its cells through the DataColumn fields its table filled in its constructor.
 */
using System;
using System.Data;

namespace RSExplorer.Data
{
	// Typed DataSet behind the tree: one Reports row a catalog item or report parameter.
	public class RServDS : DataSet
	{
		private ReportsDataTable tableReports = new ReportsDataTable();

		public RServDS()
		{
			DataSetName = "RServDS";
			// Adding the table here makes it part of the DataSet from construction on, so
			// DataSet-wide calls such as Clear reach it.
			Tables.Add(tableReports);
		}

		public ReportsDataTable Reports
		{
			get { return tableReports; }
		}

		public class ReportsDataTable : DataTable
		{
			/// <summary>
			/// These are internal so that ReportsRow can index cells by column object rather than
			/// by name; they are assigned once, in the constructor below.
			/// </summary>
			internal DataColumn columnID, columnParentID, columnImageIndex, columnName, columnPath, columnDescription;

			public ReportsDataTable() : base("Reports")
			{
				columnID = Columns.Add("ID", typeof(string));
				columnParentID = Columns.Add("ParentID", typeof(string));
				columnImageIndex = Columns.Add("ImageIndex", typeof(int));
				columnName = Columns.Add("Name", typeof(string));
				columnPath = Columns.Add("Path", typeof(string));
				columnDescription = Columns.Add("Description", typeof(string));
			}

			public ReportsRow NewReportsRow()
			{
				// The cast holds because NewRowFromBuilder below creates every row of this table
				// as a ReportsRow.
				return (ReportsRow)NewRow();
			}

			public void AddReportsRow(ReportsRow row)
			{
				Rows.Add(row);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new ReportsRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(ReportsRow);
			}
		}

		public class ReportsRow : DataRow
		{
			private ReportsDataTable tableReports;

			internal ReportsRow(DataRowBuilder rb) : base(rb)
			{
				tableReports = (ReportsDataTable)Table;
			}

			public string ID
			{
				get { return (string)this[tableReports.columnID]; }
				set { this[tableReports.columnID] = value; }
			}

			public string ParentID
			{
				// After SetParentIDNull the cell holds DBNull, and this cast then throws
				// InvalidCastException.
				get { return (string)this[tableReports.columnParentID]; }
				set { this[tableReports.columnParentID] = value; }
			}

			public int ImageIndex
			{
				// The column has no default, so a new row holds DBNull here until ImageIndex is
				// set, and unboxing DBNull to int throws.
				get { return (int)this[tableReports.columnImageIndex]; }
				set { this[tableReports.columnImageIndex] = value; }
			}

			public string Name
			{
				get { return (string)this[tableReports.columnName]; }
				set { this[tableReports.columnName] = value; }
			}

			public string Path
			{
				get { return (string)this[tableReports.columnPath]; }
				set { this[tableReports.columnPath] = value; }
			}

			public string Description
			{
				// A row without a description holds DBNull, which makes this cast throw, so check
				// IsDescriptionNull first.
				get { return (string)this[tableReports.columnDescription]; }
				set { this[tableReports.columnDescription] = value; }
			}

			public bool IsDescriptionNull()
			{
				return IsNull(tableReports.columnDescription);
			}

			public void SetParentIDNull()
			{
				this[tableReports.columnParentID] = Convert.DBNull;
			}
		}
	}
}
