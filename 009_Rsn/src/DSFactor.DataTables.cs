// 型付きデータセット DSFactor の本体。
// 行クラスは DSFactor.Designer.cs / DSFactor.cs / Torrorex/DSFactor*.Designer.cs にあり、
// ここにはデータセット本体と、どのピースにもないテーブル定義を置く（列は各行クラスと
// CPricingManager.MakeCreateTableSQLStatement の CREATE TABLE に合わせる）。
namespace Rsn {
    
    
    public partial class DSFactor : global::System.Data.DataSet {
        
        /// <summary>
        /// Each field caches one typed table so the properties below need no lookup by name;
        /// InitClass and InitVars are the only places that set them.
        /// </summary>
        private M_要因DataTable tableM_要因;
        private M_要因コードDataTable tableM_要因コード;
        private M_要因計算DataTable tableM_要因計算;
        private M_要因数値DataTable tableM_要因数値;
        private M_直接格差率DataTable tableM_直接格差率;
        private 要因コードDataTable table要因コード;
        private 要因数値DataTable table要因数値;
        private 要因計算DataTable table要因計算;
        private 直接格差率DataTable table直接格差率;
        
        public DSFactor() {
            // InitClass builds all nine tables inside BeginInit/EndInit, so every property is
            // non-null once the constructor returns.
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        /// <summary>
        /// Each property returns the cached field, so after a Clone it is correct only because the
        /// clone's InitVars has re-read the fields.
        /// </summary>
        public M_要因DataTable M_要因 {
            get { return this.tableM_要因; }
        }
        public M_要因コードDataTable M_要因コード {
            get { return this.tableM_要因コード; }
        }
        public M_要因計算DataTable M_要因計算 {
            get { return this.tableM_要因計算; }
        }
        public M_要因数値DataTable M_要因数値 {
            get { return this.tableM_要因数値; }
        }
        public M_直接格差率DataTable M_直接格差率 {
            get { return this.tableM_直接格差率; }
        }
        public 要因コードDataTable 要因コード {
            get { return this.table要因コード; }
        }
        public 要因数値DataTable 要因数値 {
            get { return this.table要因数値; }
        }
        public 要因計算DataTable 要因計算 {
            get { return this.table要因計算; }
        }
        public 直接格差率DataTable 直接格差率 {
            get { return this.table直接格差率; }
        }
        public override global::System.Data.DataSet Clone() {
            // base.Clone copies the table structure without the rows, building each typed table
            // through its CreateInstance override.
            DSFactor cln = ((DSFactor)(base.Clone()));
            // Without this step the clone's typed fields would not point at the tables in its own
            // Tables collection, so the properties could return the wrong tables.
            cln.InitVars();
            return cln;
        }
        internal void InitVars() {
            // The lookup is by TableName, so each name here must match the one set in that table's
            // constructor; a cast fails if a table of that name exists but has another type.
            this.tableM_要因 = ((M_要因DataTable)(base.Tables["M_要因"]));
            // Tables[name] gives null when no table has that name, so a missing table leaves its
            // field null rather than throwing, and only tables that exist re-read their columns.
            if ((this.tableM_要因 != null)) {
                this.tableM_要因.InitVars();
            }
            this.tableM_要因コード = ((M_要因コードDataTable)(base.Tables["M_要因コード"]));
            if ((this.tableM_要因コード != null)) {
                this.tableM_要因コード.InitVars();
            }
            this.tableM_要因計算 = ((M_要因計算DataTable)(base.Tables["M_要因計算"]));
            if ((this.tableM_要因計算 != null)) {
                this.tableM_要因計算.InitVars();
            }
            this.tableM_要因数値 = ((M_要因数値DataTable)(base.Tables["M_要因数値"]));
            if ((this.tableM_要因数値 != null)) {
                this.tableM_要因数値.InitVars();
            }
            this.tableM_直接格差率 = ((M_直接格差率DataTable)(base.Tables["M_直接格差率"]));
            if ((this.tableM_直接格差率 != null)) {
                this.tableM_直接格差率.InitVars();
            }
            // The tables without the M_ prefix are looked up the same way; their InitVars re-reads
            // only the columns that this class declares.
            this.table要因コード = ((要因コードDataTable)(base.Tables["要因コード"]));
            if ((this.table要因コード != null)) {
                this.table要因コード.InitVars();
            }
            this.table要因数値 = ((要因数値DataTable)(base.Tables["要因数値"]));
            if ((this.table要因数値 != null)) {
                this.table要因数値.InitVars();
            }
            this.table要因計算 = ((要因計算DataTable)(base.Tables["要因計算"]));
            if ((this.table要因計算 != null)) {
                this.table要因計算.InitVars();
            }
            this.table直接格差率 = ((直接格差率DataTable)(base.Tables["直接格差率"]));
            if ((this.table直接格差率 != null)) {
                this.table直接格差率.InitVars();
            }
        }
        /// <summary>
        /// The order of the Add calls sets each table's index in Tables: M_要因 is 0, and so on up to
        /// 直接格差率 at 8.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "DSFactor";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/DSFactor.xsd";
            // Constraints are turned on for the set as a whole, so any constraint added to these
            // tables is checked when rows change.
            this.EnforceConstraints = true;
            // Each table is created and added at once, so its field and the Tables entry are the
            // same object from the start.
            this.tableM_要因 = new M_要因DataTable();
            base.Tables.Add(this.tableM_要因);
            this.tableM_要因コード = new M_要因コードDataTable();
            base.Tables.Add(this.tableM_要因コード);
            this.tableM_要因計算 = new M_要因計算DataTable();
            base.Tables.Add(this.tableM_要因計算);
            this.tableM_要因数値 = new M_要因数値DataTable();
            base.Tables.Add(this.tableM_要因数値);
            this.tableM_直接格差率 = new M_直接格差率DataTable();
            base.Tables.Add(this.tableM_直接格差率);
            this.table要因コード = new 要因コードDataTable();
            base.Tables.Add(this.table要因コード);
            this.table要因数値 = new 要因数値DataTable();
            base.Tables.Add(this.table要因数値);
            this.table要因計算 = new 要因計算DataTable();
            base.Tables.Add(this.table要因計算);
            this.table直接格差率 = new 直接格差率DataTable();
            base.Tables.Add(this.table直接格差率);
        }

        /// <summary>
        /// Typed table for M_要因: ten columns, all strings except 格差率, which holds doubles. The
        /// other tables in this file follow the same pattern.
        /// </summary>
        public class M_要因DataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Column fields are set in InitClass and re-read by name in InitVars; the ...Column
            /// properties return them for typed access from the rows.
            /// </summary>
            private global::System.Data.DataColumn columnEL;
            private global::System.Data.DataColumn column要因項目CODE;
            private global::System.Data.DataColumn column要因項目TableNo;
            private global::System.Data.DataColumn column要因条件名称;
            private global::System.Data.DataColumn column要因条件項目;
            private global::System.Data.DataColumn column要因条件項目CODE;
            private global::System.Data.DataColumn column価格形成要因CODE;
            private global::System.Data.DataColumn column価格形成要因値;
            private global::System.Data.DataColumn column格差率;
            private global::System.Data.DataColumn column状況類似番号;
            public M_要因DataTable() {
                // TableName is set before the columns are built; DSFactor.InitVars relies on this
                // exact name to find the table again after a clone.
                this.TableName = "M_要因";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn ELColumn {
                get { return this.columnEL; }
            }
            public global::System.Data.DataColumn 要因項目CODEColumn {
                get { return this.column要因項目CODE; }
            }
            public global::System.Data.DataColumn 要因項目TableNoColumn {
                get { return this.column要因項目TableNo; }
            }
            public global::System.Data.DataColumn 要因条件名称Column {
                get { return this.column要因条件名称; }
            }
            public global::System.Data.DataColumn 要因条件項目Column {
                get { return this.column要因条件項目; }
            }
            public global::System.Data.DataColumn 要因条件項目CODEColumn {
                get { return this.column要因条件項目CODE; }
            }
            public global::System.Data.DataColumn 価格形成要因CODEColumn {
                get { return this.column価格形成要因CODE; }
            }
            public global::System.Data.DataColumn 価格形成要因値Column {
                get { return this.column価格形成要因値; }
            }
            public global::System.Data.DataColumn 格差率Column {
                get { return this.column格差率; }
            }
            public global::System.Data.DataColumn 状況類似番号Column {
                get { return this.column状況類似番号; }
            }
            /// <summary>
            /// Enumerating the table yields its DataRow objects, typed as object, in the order they
            /// appear in Rows.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Same pattern as the set: base.Clone copies the columns, and InitVars then points the
            /// fields at the clone's columns instead of the original's.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                M_要因DataTable cln = ((M_要因DataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// The framework calls this when it needs a new table of this type, for example while
            /// cloning, so the copy keeps the typed class.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new M_要因DataTable();
            }
            /// <summary>
            /// Every row the table creates is an M_要因Row, so rows from this table can be cast to
            /// it.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new M_要因Row(builder);
            }
            /// <summary>
            /// Tells the DataTable the row type, so arrays of its rows are typed as M_要因Row.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(M_要因Row);
            }
            /// <summary>
            /// Columns[name] gives null for a name that is not present, so a renamed column leaves
            /// its field null instead of throwing.
            /// </summary>
            internal void InitVars() {
                this.columnEL = base.Columns["EL"];
                this.column要因項目CODE = base.Columns["要因項目CODE"];
                this.column要因項目TableNo = base.Columns["要因項目TableNo"];
                this.column要因条件名称 = base.Columns["要因条件名称"];
                this.column要因条件項目 = base.Columns["要因条件項目"];
                this.column要因条件項目CODE = base.Columns["要因条件項目CODE"];
                this.column価格形成要因CODE = base.Columns["価格形成要因CODE"];
                this.column価格形成要因値 = base.Columns["価格形成要因値"];
                this.column格差率 = base.Columns["格差率"];
                this.column状況類似番号 = base.Columns["状況類似番号"];
            }
            /// <summary>
            /// Columns are added in declaration order, which sets their ordinals: EL is 0 and
            /// 状況類似番号 is 9.
            /// </summary>
            private void InitClass() {
                // Each column has no expression, and MappingType.Element makes it an XML element
                // when the set is written or read as XML.
                this.columnEL = new global::System.Data.DataColumn("EL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEL);
                this.column要因項目CODE = new global::System.Data.DataColumn("要因項目CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column要因項目CODE);
                this.column要因項目TableNo = new global::System.Data.DataColumn("要因項目TableNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column要因項目TableNo);
                this.column要因条件名称 = new global::System.Data.DataColumn("要因条件名称", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column要因条件名称);
                this.column要因条件項目 = new global::System.Data.DataColumn("要因条件項目", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column要因条件項目);
                this.column要因条件項目CODE = new global::System.Data.DataColumn("要因条件項目CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column要因条件項目CODE);
                this.column価格形成要因CODE = new global::System.Data.DataColumn("価格形成要因CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column価格形成要因CODE);
                this.column価格形成要因値 = new global::System.Data.DataColumn("価格形成要因値", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column価格形成要因値);
                // 格差率 is the only numeric column in this table; reading it needs a double, not a
                // string.
                this.column格差率 = new global::System.Data.DataColumn("格差率", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column格差率);
                this.column状況類似番号 = new global::System.Data.DataColumn("状況類似番号", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column状況類似番号);
            }
        }

        /// <summary>
        /// Four string columns, CodeNo, 名称, 条件CODE and 条件項目; the M_要因計算, M_要因数値 and M_直接格差率 tables
        /// have the same four columns and differ only in table name and row type.
        /// </summary>
        public class M_要因コードDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnCodeNo;
            private global::System.Data.DataColumn column名称;
            private global::System.Data.DataColumn column条件CODE;
            private global::System.Data.DataColumn column条件項目;
            public M_要因コードDataTable() {
                this.TableName = "M_要因コード";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn CodeNoColumn {
                get { return this.columnCodeNo; }
            }
            public global::System.Data.DataColumn 名称Column {
                get { return this.column名称; }
            }
            public global::System.Data.DataColumn 条件CODEColumn {
                get { return this.column条件CODE; }
            }
            public global::System.Data.DataColumn 条件項目Column {
                get { return this.column条件項目; }
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                M_要因コードDataTable cln = ((M_要因コードDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new M_要因コードDataTable();
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new M_要因コードRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(M_要因コードRow);
            }
            internal void InitVars() {
                // Re-reads the four columns by the same names that InitClass used.
                this.columnCodeNo = base.Columns["CodeNo"];
                this.column名称 = base.Columns["名称"];
                this.column条件CODE = base.Columns["条件CODE"];
                this.column条件項目 = base.Columns["条件項目"];
            }
            private void InitClass() {
                this.columnCodeNo = new global::System.Data.DataColumn("CodeNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodeNo);
                this.column名称 = new global::System.Data.DataColumn("名称", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column名称);
                this.column条件CODE = new global::System.Data.DataColumn("条件CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column条件CODE);
                this.column条件項目 = new global::System.Data.DataColumn("条件項目", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column条件項目);
            }
        }

        /// <summary>
        /// Has the same columns as M_要因コード; only the TableName and the row type differ, so code
        /// that finds the table by name picks between them.
        /// </summary>
        public class M_要因計算DataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnCodeNo;
            private global::System.Data.DataColumn column名称;
            private global::System.Data.DataColumn column条件CODE;
            private global::System.Data.DataColumn column条件項目;
            public M_要因計算DataTable() {
                this.TableName = "M_要因計算";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn CodeNoColumn {
                get { return this.columnCodeNo; }
            }
            public global::System.Data.DataColumn 名称Column {
                get { return this.column名称; }
            }
            public global::System.Data.DataColumn 条件CODEColumn {
                get { return this.column条件CODE; }
            }
            public global::System.Data.DataColumn 条件項目Column {
                get { return this.column条件項目; }
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                M_要因計算DataTable cln = ((M_要因計算DataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new M_要因計算DataTable();
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new M_要因計算Row(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(M_要因計算Row);
            }
            internal void InitVars() {
                this.columnCodeNo = base.Columns["CodeNo"];
                this.column名称 = base.Columns["名称"];
                this.column条件CODE = base.Columns["条件CODE"];
                this.column条件項目 = base.Columns["条件項目"];
            }
            private void InitClass() {
                this.columnCodeNo = new global::System.Data.DataColumn("CodeNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodeNo);
                this.column名称 = new global::System.Data.DataColumn("名称", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column名称);
                this.column条件CODE = new global::System.Data.DataColumn("条件CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column条件CODE);
                this.column条件項目 = new global::System.Data.DataColumn("条件項目", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column条件項目);
            }
        }

        /// <summary>
        /// Has the same four string columns as the other M_ code tables.
        /// </summary>
        public class M_要因数値DataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnCodeNo;
            private global::System.Data.DataColumn column名称;
            private global::System.Data.DataColumn column条件CODE;
            private global::System.Data.DataColumn column条件項目;
            public M_要因数値DataTable() {
                this.TableName = "M_要因数値";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn CodeNoColumn {
                get { return this.columnCodeNo; }
            }
            public global::System.Data.DataColumn 名称Column {
                get { return this.column名称; }
            }
            public global::System.Data.DataColumn 条件CODEColumn {
                get { return this.column条件CODE; }
            }
            public global::System.Data.DataColumn 条件項目Column {
                get { return this.column条件項目; }
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                M_要因数値DataTable cln = ((M_要因数値DataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new M_要因数値DataTable();
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new M_要因数値Row(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(M_要因数値Row);
            }
            internal void InitVars() {
                this.columnCodeNo = base.Columns["CodeNo"];
                this.column名称 = base.Columns["名称"];
                this.column条件CODE = base.Columns["条件CODE"];
                this.column条件項目 = base.Columns["条件項目"];
            }
            private void InitClass() {
                this.columnCodeNo = new global::System.Data.DataColumn("CodeNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodeNo);
                this.column名称 = new global::System.Data.DataColumn("名称", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column名称);
                this.column条件CODE = new global::System.Data.DataColumn("条件CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column条件CODE);
                this.column条件項目 = new global::System.Data.DataColumn("条件項目", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column条件項目);
            }
        }

        /// <summary>
        /// The last of the four code tables with identical columns.
        /// </summary>
        public class M_直接格差率DataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnCodeNo;
            private global::System.Data.DataColumn column名称;
            private global::System.Data.DataColumn column条件CODE;
            private global::System.Data.DataColumn column条件項目;
            public M_直接格差率DataTable() {
                this.TableName = "M_直接格差率";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn CodeNoColumn {
                get { return this.columnCodeNo; }
            }
            public global::System.Data.DataColumn 名称Column {
                get { return this.column名称; }
            }
            public global::System.Data.DataColumn 条件CODEColumn {
                get { return this.column条件CODE; }
            }
            public global::System.Data.DataColumn 条件項目Column {
                get { return this.column条件項目; }
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                M_直接格差率DataTable cln = ((M_直接格差率DataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new M_直接格差率DataTable();
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new M_直接格差率Row(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(M_直接格差率Row);
            }
            internal void InitVars() {
                this.columnCodeNo = base.Columns["CodeNo"];
                this.column名称 = base.Columns["名称"];
                this.column条件CODE = base.Columns["条件CODE"];
                this.column条件項目 = base.Columns["条件項目"];
            }
            private void InitClass() {
                this.columnCodeNo = new global::System.Data.DataColumn("CodeNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodeNo);
                this.column名称 = new global::System.Data.DataColumn("名称", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column名称);
                this.column条件CODE = new global::System.Data.DataColumn("条件CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column条件CODE);
                this.column条件項目 = new global::System.Data.DataColumn("条件項目", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column条件項目);
            }
        }

        /// <summary>
        /// Derives from FactorDetailsTBL rather than DataTable, and adds four double columns for
        /// the 近接性 lower and upper bounds and two 格差指数 values.
        /// </summary>
        public class 要因計算DataTable : global::Rsn.Factor.FactorDetailsTBL, global::System.Collections.IEnumerable {
            /// <summary>
            /// Only these four columns are declared here; InitVars and InitClass deal with no
            /// others.
            /// </summary>
            private global::System.Data.DataColumn column近接性下限;
            private global::System.Data.DataColumn column近接性上限;
            private global::System.Data.DataColumn column格差指数1;
            private global::System.Data.DataColumn column格差指数2;
            public 要因計算DataTable() {
                this.TableName = "要因計算";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn 近接性下限Column {
                get { return this.column近接性下限; }
            }
            public global::System.Data.DataColumn 近接性上限Column {
                get { return this.column近接性上限; }
            }
            public global::System.Data.DataColumn 格差指数1Column {
                get { return this.column格差指数1; }
            }
            public global::System.Data.DataColumn 格差指数2Column {
                get { return this.column格差指数2; }
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                要因計算DataTable cln = ((要因計算DataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new 要因計算DataTable();
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new 要因計算Row(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(要因計算Row);
            }
            /// <summary>
            /// Re-reads only the four columns created in this class.
            /// </summary>
            internal void InitVars() {
                this.column近接性下限 = base.Columns["近接性下限"];
                this.column近接性上限 = base.Columns["近接性上限"];
                this.column格差指数1 = base.Columns["格差指数1"];
                this.column格差指数2 = base.Columns["格差指数2"];
            }
            /// <summary>
            /// All four columns are double, so a missing value is DBNull rather than 0.
            /// </summary>
            private void InitClass() {
                this.column近接性下限 = new global::System.Data.DataColumn("近接性下限", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column近接性下限);
                this.column近接性上限 = new global::System.Data.DataColumn("近接性上限", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column近接性上限);
                this.column格差指数1 = new global::System.Data.DataColumn("格差指数1", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column格差指数1);
                this.column格差指数2 = new global::System.Data.DataColumn("格差指数2", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column格差指数2);
            }
        }

        public partial class 直接格差率DataTable : global::Rsn.Factor.FactorDetailsTBL, global::System.Collections.IEnumerable {
            /// <summary>
            /// Two string columns and one double column; the double 直接格差率 column has the same name
            /// as the table itself.
            /// </summary>
            private global::System.Data.DataColumn columnコード;
            private global::System.Data.DataColumn column項目;
            private global::System.Data.DataColumn column直接格差率;
            public 直接格差率DataTable() {
                this.TableName = "直接格差率";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn コードColumn {
                get { return this.columnコード; }
            }
            public global::System.Data.DataColumn 項目Column {
                get { return this.column項目; }
            }
            public global::System.Data.DataColumn 直接格差率Column {
                get { return this.column直接格差率; }
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                直接格差率DataTable cln = ((直接格差率DataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new 直接格差率DataTable();
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new 直接格差率Row(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(直接格差率Row);
            }
            /// <summary>
            /// Re-reads the three columns by name after a clone.
            /// </summary>
            internal void InitVars() {
                this.columnコード = base.Columns["コード"];
                this.column項目 = base.Columns["項目"];
                this.column直接格差率 = base.Columns["直接格差率"];
            }
            private void InitClass() {
                this.columnコード = new global::System.Data.DataColumn("コード", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnコード);
                this.column項目 = new global::System.Data.DataColumn("項目", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column項目);
                // The rate is stored as a double in a column that shares the table's name, 直接格差率.
                this.column直接格差率 = new global::System.Data.DataColumn("直接格差率", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column直接格差率);
            }
        }

        public partial class 要因数値DataTable {
            /// <summary>
            /// Column names begin with a digit, so each field and property adds a leading
            /// underscore: column "19" is column_19, exposed as _19Column.
            /// </summary>
            public global::System.Data.DataColumn _19Column {
                get { return this.column_19; }
            }
            public global::System.Data.DataColumn _20Column {
                get { return this.column_20; }
            }
            public global::System.Data.DataColumn _21Column {
                get { return this.column_21; }
            }
            public global::System.Data.DataColumn _22Column {
                get { return this.column_22; }
            }
            public global::System.Data.DataColumn _23Column {
                get { return this.column_23; }
            }
            public global::System.Data.DataColumn _24Column {
                get { return this.column_24; }
            }
            public global::System.Data.DataColumn _25Column {
                get { return this.column_25; }
            }
            public global::System.Data.DataColumn _26Column {
                get { return this.column_26; }
            }
            public global::System.Data.DataColumn _27Column {
                get { return this.column_27; }
            }
            public global::System.Data.DataColumn _28Column {
                get { return this.column_28; }
            }
            public global::System.Data.DataColumn _29Column {
                get { return this.column_29; }
            }
            public global::System.Data.DataColumn _30Column {
                get { return this.column_30; }
            }
            /// <summary>
            /// Same typed overrides as the other tables, producing 要因数値Row rows.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                要因数値DataTable cln = ((要因数値DataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new 要因数値DataTable();
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new 要因数値Row(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(要因数値Row);
            }
            /// <summary>
            /// Re-reads 33 columns: コード, 範囲1, 範囲2, then the 30 numbered columns "01" to "30".
            /// </summary>
            internal void InitVars() {
                this.columnコード = base.Columns["コード"];
                this.column範囲1 = base.Columns["範囲1"];
                this.column範囲2 = base.Columns["範囲2"];
                // The numbered names are zero-padded to two digits, so "01" and not "1" must be
                // used for lookups by name.
                this.column_01 = base.Columns["01"];
                this.column_02 = base.Columns["02"];
                this.column_03 = base.Columns["03"];
                this.column_04 = base.Columns["04"];
                this.column_05 = base.Columns["05"];
                this.column_06 = base.Columns["06"];
                this.column_07 = base.Columns["07"];
                this.column_08 = base.Columns["08"];
                this.column_09 = base.Columns["09"];
                this.column_10 = base.Columns["10"];
                this.column_11 = base.Columns["11"];
                this.column_12 = base.Columns["12"];
                this.column_13 = base.Columns["13"];
                this.column_14 = base.Columns["14"];
                this.column_15 = base.Columns["15"];
                this.column_16 = base.Columns["16"];
                this.column_17 = base.Columns["17"];
                this.column_18 = base.Columns["18"];
                this.column_19 = base.Columns["19"];
                this.column_20 = base.Columns["20"];
                this.column_21 = base.Columns["21"];
                this.column_22 = base.Columns["22"];
                this.column_23 = base.Columns["23"];
                this.column_24 = base.Columns["24"];
                this.column_25 = base.Columns["25"];
                this.column_26 = base.Columns["26"];
                this.column_27 = base.Columns["27"];
                this.column_28 = base.Columns["28"];
                this.column_29 = base.Columns["29"];
                this.column_30 = base.Columns["30"];
            }
            /// <summary>
            /// The order of the Adds fixes the ordinals: コード is 0, 範囲1 is 1, 範囲2 is 2, and numbered
            /// column "n" is at n + 2 (for example, "30" is at 32).
            /// </summary>
            private void InitClass() {
                this.columnコード = new global::System.Data.DataColumn("コード", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnコード);
                // 範囲1 and 範囲2 are doubles, while コード is the only string column in this table.
                this.column範囲1 = new global::System.Data.DataColumn("範囲1", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column範囲1);
                this.column範囲2 = new global::System.Data.DataColumn("範囲2", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column範囲2);
                // All thirty numbered columns are double, so rows can be read by index in a loop
                // once 3 is added to the zero-based position.
                this.column_01 = new global::System.Data.DataColumn("01", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_01);
                this.column_02 = new global::System.Data.DataColumn("02", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_02);
                this.column_03 = new global::System.Data.DataColumn("03", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_03);
                this.column_04 = new global::System.Data.DataColumn("04", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_04);
                this.column_05 = new global::System.Data.DataColumn("05", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_05);
                this.column_06 = new global::System.Data.DataColumn("06", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_06);
                this.column_07 = new global::System.Data.DataColumn("07", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_07);
                this.column_08 = new global::System.Data.DataColumn("08", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_08);
                this.column_09 = new global::System.Data.DataColumn("09", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_09);
                this.column_10 = new global::System.Data.DataColumn("10", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_10);
                this.column_11 = new global::System.Data.DataColumn("11", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_11);
                this.column_12 = new global::System.Data.DataColumn("12", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_12);
                this.column_13 = new global::System.Data.DataColumn("13", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_13);
                this.column_14 = new global::System.Data.DataColumn("14", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_14);
                this.column_15 = new global::System.Data.DataColumn("15", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_15);
                this.column_16 = new global::System.Data.DataColumn("16", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_16);
                this.column_17 = new global::System.Data.DataColumn("17", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_17);
                this.column_18 = new global::System.Data.DataColumn("18", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_18);
                this.column_19 = new global::System.Data.DataColumn("19", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_19);
                this.column_20 = new global::System.Data.DataColumn("20", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_20);
                this.column_21 = new global::System.Data.DataColumn("21", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_21);
                this.column_22 = new global::System.Data.DataColumn("22", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_22);
                this.column_23 = new global::System.Data.DataColumn("23", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_23);
                this.column_24 = new global::System.Data.DataColumn("24", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_24);
                this.column_25 = new global::System.Data.DataColumn("25", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_25);
                this.column_26 = new global::System.Data.DataColumn("26", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_26);
                this.column_27 = new global::System.Data.DataColumn("27", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_27);
                this.column_28 = new global::System.Data.DataColumn("28", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_28);
                this.column_29 = new global::System.Data.DataColumn("29", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_29);
                this.column_30 = new global::System.Data.DataColumn("30", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_30);
            }
        }

        public partial class M_要因Row {
            private M_要因DataTable tableM_要因;
            /// <summary>
            /// Rows are built only through the table's NewRowFromBuilder, which is why the
            /// constructor is internal.
            /// </summary>
            internal M_要因Row(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Caches the owning table so each property can reach its column object without a
                // lookup by name.
                this.tableM_要因 = ((M_要因DataTable)(this.Table));
            }
            public string EL {
                get {
                    // A DBNull value fails the string cast; the catch turns that
                    // InvalidCastException into a StrongTypingException that names the table and
                    // the column.
                    try {
                        return ((string)(this[this.tableM_要因.ELColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因\' にある列 \'EL\' の値は DBNull です。", e);
                    }
                }
                set {
                    // Writes straight through the column object; the row's normal change tracking
                    // applies.
                    this[this.tableM_要因.ELColumn] = value;
                }
            }
            public string 要因項目CODE {
                get {
                    try {
                        return ((string)(this[this.tableM_要因.要因項目CODEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因\' にある列 \'要因項目CODE\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因.要因項目CODEColumn] = value;
                }
            }
            /// <summary>
            /// Same pattern as EL: reading a DBNull value throws StrongTypingException rather than
            /// returning null.
            /// </summary>
            public string 要因項目TableNo {
                get {
                    try {
                        return ((string)(this[this.tableM_要因.要因項目TableNoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因\' にある列 \'要因項目TableNo\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因.要因項目TableNoColumn] = value;
                }
            }
            /// <summary>
            /// The last typed accessor here; it follows the same cast-and-rethrow rule for DBNull.
            /// </summary>
            public string 要因条件名称 {
                get {
                    try {
                        return ((string)(this[this.tableM_要因.要因条件名称Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因\' にある列 \'要因条件名称\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因.要因条件名称Column] = value;
                }
            }
        }
    }
}
