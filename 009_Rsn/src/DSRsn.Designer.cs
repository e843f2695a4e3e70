namespace Rsn {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("DSRsn")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class DSRsn : global::System.Data.DataSet {
        
        private M_ROSENDataTable tableM_ROSEN;
        
        private M_RUIJIDataTable tableM_RUIJI;
        
        private M_HYOJNDataTable tableM_HYOJN;

        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DSRsn() {
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            this.Tables.CollectionChanged += schemaChangedHandler1;
            this.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected DSRsn(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["M_ROSEN"] != null)) {
                    base.Tables.Add(new M_ROSENDataTable(ds.Tables["M_ROSEN"]));
                }
                if ((ds.Tables["M_RUIJI"] != null)) {
                    base.Tables.Add(new M_RUIJIDataTable(ds.Tables["M_RUIJI"]));
                }
                if ((ds.Tables["M_HYOJN"] != null)) {
                    base.Tables.Add(new M_HYOJNDataTable(ds.Tables["M_HYOJN"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            this.GetSerializationData(info, context);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            this.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public M_ROSENDataTable M_ROSEN {
            get {
                return this.tableM_ROSEN;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public M_RUIJIDataTable M_RUIJI {
            get {
                return this.tableM_RUIJI;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public M_HYOJNDataTable M_HYOJN {
            get {
                return this.tableM_HYOJN;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override global::System.Data.DataSet Clone() {
            DSRsn cln = ((DSRsn)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["M_ROSEN"] != null)) {
                    base.Tables.Add(new M_ROSENDataTable(ds.Tables["M_ROSEN"]));
                }
                if ((ds.Tables["M_RUIJI"] != null)) {
                    base.Tables.Add(new M_RUIJIDataTable(ds.Tables["M_RUIJI"]));
                }
                if ((ds.Tables["M_HYOJN"] != null)) {
                    base.Tables.Add(new M_HYOJNDataTable(ds.Tables["M_HYOJN"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars() {
            this.InitVars(true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            this.tableM_ROSEN = ((M_ROSENDataTable)(base.Tables["M_ROSEN"]));
            if ((initTable == true)) {
                if ((this.tableM_ROSEN != null)) {
                    this.tableM_ROSEN.InitVars();
                }
            }
            this.tableM_RUIJI = ((M_RUIJIDataTable)(base.Tables["M_RUIJI"]));
            if ((initTable == true)) {
                if ((this.tableM_RUIJI != null)) {
                    this.tableM_RUIJI.InitVars();
                }
            }
            this.tableM_HYOJN = ((M_HYOJNDataTable)(base.Tables["M_HYOJN"]));
            if ((initTable == true)) {
                if ((this.tableM_HYOJN != null)) {
                    this.tableM_HYOJN.InitVars();
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "DSRsn";
            this.Prefix = "";
            this.Namespace = "http://www.tempuri.org/DSRsn.xsd";
            this.Locale = new global::System.Globalization.CultureInfo("ja-JP");
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableM_ROSEN = new M_ROSENDataTable();
            base.Tables.Add(this.tableM_ROSEN);
            this.tableM_RUIJI = new M_RUIJIDataTable();
            base.Tables.Add(this.tableM_RUIJI);
            this.tableM_HYOJN = new M_HYOJNDataTable();
            base.Tables.Add(this.tableM_HYOJN);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeM_ROSEN() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeM_RUIJI() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeM_HYOJN() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            DSRsn ds = new DSRsn();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (xs.Contains(dsSchema.TargetNamespace)) {
                global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                try {
                    global::System.Xml.Schema.XmlSchema schema = null;
                    dsSchema.Write(s1);
                    for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                        schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                        s2.SetLength(0);
                        schema.Write(s2);
                        if ((s1.Length == s2.Length)) {
                            s1.Position = 0;
                            s2.Position = 0;
                            for (; ((s1.Position != s1.Length) 
                                        && (s1.ReadByte() == s2.ReadByte())); ) {
                                ;
                            }
                            if ((s1.Position == s1.Length)) {
                                return type;
                            }
                        }
                    }
                }
                finally {
                    if ((s1 != null)) {
                        s1.Close();
                    }
                    if ((s2 != null)) {
                        s2.Close();
                    }
                }
            }
            xs.Add(dsSchema);
            return type;
        }
        
        public delegate void M_ROSENRowChangeEventHandler(object sender, M_ROSENRowChangeEvent e);
        
        public delegate void M_RUIJIRowChangeEventHandler(object sender, M_RUIJIRowChangeEvent e);
        
        public delegate void M_HYOJNRowChangeEventHandler(object sender, M_HYOJNRowChangeEvent e);
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_ROSENDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnEL;
            
            private global::System.Data.DataColumn columnXMAX;
            
            private global::System.Data.DataColumn columnXMIN;
            
            private global::System.Data.DataColumn columnYMAX;
            
            private global::System.Data.DataColumn columnYMIN;
            
            private global::System.Data.DataColumn columnZNAME;
            
            private global::System.Data.DataColumn column主要街路FLG;
            
            private global::System.Data.DataColumn column新路線価;
            
            private global::System.Data.DataColumn column時点修正1価格;
            
            private global::System.Data.DataColumn column時点修正2価格;
            
            private global::System.Data.DataColumn column時点修正3価格;
            
            private global::System.Data.DataColumn column時点修正率1;
            
            private global::System.Data.DataColumn column時点修正率2;
            
            private global::System.Data.DataColumn column時点修正率3;
            
            private global::System.Data.DataColumn column時点修正率FLG;
            
            private global::System.Data.DataColumn column状況類似番号;
            
            private global::System.Data.DataColumn column用途区分;
            
            private global::System.Data.DataColumn column総合調整格差率;
            
            private global::System.Data.DataColumn column総括格差率;
            
            private global::System.Data.DataColumn column路線価格;
            
            private global::System.Data.DataColumn column路線番号;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_ROSENDataTable() {
                this.TableName = "M_ROSEN";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal M_ROSENDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected M_ROSENDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ELColumn {
                get {
                    return this.columnEL;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn XMAXColumn {
                get {
                    return this.columnXMAX;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn XMINColumn {
                get {
                    return this.columnXMIN;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn YMAXColumn {
                get {
                    return this.columnYMAX;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn YMINColumn {
                get {
                    return this.columnYMIN;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ZNAMEColumn {
                get {
                    return this.columnZNAME;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 主要街路FLGColumn {
                get {
                    return this.column主要街路FLG;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 新路線価Column {
                get {
                    return this.column新路線価;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正1価格Column {
                get {
                    return this.column時点修正1価格;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正2価格Column {
                get {
                    return this.column時点修正2価格;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正3価格Column {
                get {
                    return this.column時点修正3価格;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率1Column {
                get {
                    return this.column時点修正率1;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率2Column {
                get {
                    return this.column時点修正率2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率3Column {
                get {
                    return this.column時点修正率3;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率FLGColumn {
                get {
                    return this.column時点修正率FLG;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 状況類似番号Column {
                get {
                    return this.column状況類似番号;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 用途区分Column {
                get {
                    return this.column用途区分;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 総合調整格差率Column {
                get {
                    return this.column総合調整格差率;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 総括格差率Column {
                get {
                    return this.column総括格差率;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 路線価格Column {
                get {
                    return this.column路線価格;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 路線番号Column {
                get {
                    return this.column路線番号;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_ROSENRow this[int index] {
                get {
                    return ((M_ROSENRow)(this.Rows[index]));
                }
            }
            
            public event M_ROSENRowChangeEventHandler M_ROSENRowChanging;
            
            public event M_ROSENRowChangeEventHandler M_ROSENRowChanged;
            
            public event M_ROSENRowChangeEventHandler M_ROSENRowDeleting;
            
            public event M_ROSENRowChangeEventHandler M_ROSENRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddM_ROSENRow(M_ROSENRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_ROSENRow AddM_ROSENRow(string EL, double XMAX, double XMIN, double YMAX, double YMIN, string ZNAME, string 主要街路FLG, double 新路線価, int 時点修正1価格, int 時点修正2価格, int 時点修正3価格, string 時点修正率1, string 時点修正率2, string 時点修正率3, string 時点修正率FLG, string 状況類似番号, string 用途区分, double 総合調整格差率, double 総括格差率, int 路線価格, string 路線番号) {
                M_ROSENRow rowM_ROSENRow = ((M_ROSENRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        EL,
                        XMAX,
                        XMIN,
                        YMAX,
                        YMIN,
                        ZNAME,
                        主要街路FLG,
                        新路線価,
                        時点修正1価格,
                        時点修正2価格,
                        時点修正3価格,
                        時点修正率1,
                        時点修正率2,
                        時点修正率3,
                        時点修正率FLG,
                        状況類似番号,
                        用途区分,
                        総合調整格差率,
                        総括格差率,
                        路線価格,
                        路線番号};
                rowM_ROSENRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowM_ROSENRow);
                return rowM_ROSENRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                M_ROSENDataTable cln = ((M_ROSENDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new M_ROSENDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnEL = base.Columns["EL"];
                this.columnXMAX = base.Columns["XMAX"];
                this.columnXMIN = base.Columns["XMIN"];
                this.columnYMAX = base.Columns["YMAX"];
                this.columnYMIN = base.Columns["YMIN"];
                this.columnZNAME = base.Columns["ZNAME"];
                this.column主要街路FLG = base.Columns["主要街路FLG"];
                this.column新路線価 = base.Columns["新路線価"];
                this.column時点修正1価格 = base.Columns["時点修正1価格"];
                this.column時点修正2価格 = base.Columns["時点修正2価格"];
                this.column時点修正3価格 = base.Columns["時点修正3価格"];
                this.column時点修正率1 = base.Columns["時点修正率1"];
                this.column時点修正率2 = base.Columns["時点修正率2"];
                this.column時点修正率3 = base.Columns["時点修正率3"];
                this.column時点修正率FLG = base.Columns["時点修正率FLG"];
                this.column状況類似番号 = base.Columns["状況類似番号"];
                this.column用途区分 = base.Columns["用途区分"];
                this.column総合調整格差率 = base.Columns["総合調整格差率"];
                this.column総括格差率 = base.Columns["総括格差率"];
                this.column路線価格 = base.Columns["路線価格"];
                this.column路線番号 = base.Columns["路線番号"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnEL = new global::System.Data.DataColumn("EL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEL);
                this.columnXMAX = new global::System.Data.DataColumn("XMAX", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnXMAX);
                this.columnXMIN = new global::System.Data.DataColumn("XMIN", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnXMIN);
                this.columnYMAX = new global::System.Data.DataColumn("YMAX", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnYMAX);
                this.columnYMIN = new global::System.Data.DataColumn("YMIN", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnYMIN);
                this.columnZNAME = new global::System.Data.DataColumn("ZNAME", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNAME);
                this.column主要街路FLG = new global::System.Data.DataColumn("主要街路FLG", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column主要街路FLG);
                this.column新路線価 = new global::System.Data.DataColumn("新路線価", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column新路線価);
                this.column時点修正1価格 = new global::System.Data.DataColumn("時点修正1価格", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正1価格);
                this.column時点修正2価格 = new global::System.Data.DataColumn("時点修正2価格", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正2価格);
                this.column時点修正3価格 = new global::System.Data.DataColumn("時点修正3価格", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正3価格);
                this.column時点修正率1 = new global::System.Data.DataColumn("時点修正率1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率1);
                this.column時点修正率2 = new global::System.Data.DataColumn("時点修正率2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率2);
                this.column時点修正率3 = new global::System.Data.DataColumn("時点修正率3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率3);
                this.column時点修正率FLG = new global::System.Data.DataColumn("時点修正率FLG", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率FLG);
                this.column状況類似番号 = new global::System.Data.DataColumn("状況類似番号", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column状況類似番号);
                this.column用途区分 = new global::System.Data.DataColumn("用途区分", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column用途区分);
                this.column総合調整格差率 = new global::System.Data.DataColumn("総合調整格差率", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column総合調整格差率);
                this.column総括格差率 = new global::System.Data.DataColumn("総括格差率", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column総括格差率);
                this.column路線価格 = new global::System.Data.DataColumn("路線価格", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column路線価格);
                this.column路線番号 = new global::System.Data.DataColumn("路線番号", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column路線番号);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnEL}, false));
                this.columnEL.Unique = true;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_ROSENRow NewM_ROSENRow() {
                return ((M_ROSENRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new M_ROSENRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(M_ROSENRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.M_ROSENRowChanged != null)) {
                    this.M_ROSENRowChanged(this, new M_ROSENRowChangeEvent(((M_ROSENRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.M_ROSENRowChanging != null)) {
                    this.M_ROSENRowChanging(this, new M_ROSENRowChangeEvent(((M_ROSENRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.M_ROSENRowDeleted != null)) {
                    this.M_ROSENRowDeleted(this, new M_ROSENRowChangeEvent(((M_ROSENRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.M_ROSENRowDeleting != null)) {
                    this.M_ROSENRowDeleting(this, new M_ROSENRowChangeEvent(((M_ROSENRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveM_ROSENRow(M_ROSENRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DSRsn ds = new DSRsn();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "M_ROSENDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_RUIJIDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnEL;
            
            private global::System.Data.DataColumn columnJkoNo;
            
            private global::System.Data.DataColumn columnLTP;
            
            private global::System.Data.DataColumn columnXMAX;
            
            private global::System.Data.DataColumn columnXMIN;
            
            private global::System.Data.DataColumn columnYMAX;
            
            private global::System.Data.DataColumn columnYMIN;
            
            private global::System.Data.DataColumn column主要街路路線番号;
            
            private global::System.Data.DataColumn column時点修正率1;
            
            private global::System.Data.DataColumn column時点修正率2;
            
            private global::System.Data.DataColumn column時点修正率3;
            
            private global::System.Data.DataColumn column時点修正率FLG;
            
            private global::System.Data.DataColumn column用途地域;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_RUIJIDataTable() {
                this.TableName = "M_RUIJI";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal M_RUIJIDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected M_RUIJIDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ELColumn {
                get {
                    return this.columnEL;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn JkoNoColumn {
                get {
                    return this.columnJkoNo;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LTPColumn {
                get {
                    return this.columnLTP;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn XMAXColumn {
                get {
                    return this.columnXMAX;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn XMINColumn {
                get {
                    return this.columnXMIN;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn YMAXColumn {
                get {
                    return this.columnYMAX;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn YMINColumn {
                get {
                    return this.columnYMIN;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 主要街路路線番号Column {
                get {
                    return this.column主要街路路線番号;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率1Column {
                get {
                    return this.column時点修正率1;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率2Column {
                get {
                    return this.column時点修正率2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率3Column {
                get {
                    return this.column時点修正率3;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率FLGColumn {
                get {
                    return this.column時点修正率FLG;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 用途地域Column {
                get {
                    return this.column用途地域;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_RUIJIRow this[int index] {
                get {
                    return ((M_RUIJIRow)(this.Rows[index]));
                }
            }
            
            public event M_RUIJIRowChangeEventHandler M_RUIJIRowChanging;
            
            public event M_RUIJIRowChangeEventHandler M_RUIJIRowChanged;
            
            public event M_RUIJIRowChangeEventHandler M_RUIJIRowDeleting;
            
            public event M_RUIJIRowChangeEventHandler M_RUIJIRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddM_RUIJIRow(M_RUIJIRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_RUIJIRow AddM_RUIJIRow(string EL, string JkoNo, int LTP, double XMAX, double XMIN, double YMAX, double YMIN, string 主要街路路線番号, string 時点修正率1, string 時点修正率2, string 時点修正率3, string 時点修正率FLG, string 用途地域) {
                M_RUIJIRow rowM_RUIJIRow = ((M_RUIJIRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        EL,
                        JkoNo,
                        LTP,
                        XMAX,
                        XMIN,
                        YMAX,
                        YMIN,
                        主要街路路線番号,
                        時点修正率1,
                        時点修正率2,
                        時点修正率3,
                        時点修正率FLG,
                        用途地域};
                rowM_RUIJIRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowM_RUIJIRow);
                return rowM_RUIJIRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                M_RUIJIDataTable cln = ((M_RUIJIDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new M_RUIJIDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnEL = base.Columns["EL"];
                this.columnJkoNo = base.Columns["JkoNo"];
                this.columnLTP = base.Columns["LTP"];
                this.columnXMAX = base.Columns["XMAX"];
                this.columnXMIN = base.Columns["XMIN"];
                this.columnYMAX = base.Columns["YMAX"];
                this.columnYMIN = base.Columns["YMIN"];
                this.column主要街路路線番号 = base.Columns["主要街路路線番号"];
                this.column時点修正率1 = base.Columns["時点修正率1"];
                this.column時点修正率2 = base.Columns["時点修正率2"];
                this.column時点修正率3 = base.Columns["時点修正率3"];
                this.column時点修正率FLG = base.Columns["時点修正率FLG"];
                this.column用途地域 = base.Columns["用途地域"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnEL = new global::System.Data.DataColumn("EL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEL);
                this.columnJkoNo = new global::System.Data.DataColumn("JkoNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnJkoNo);
                this.columnLTP = new global::System.Data.DataColumn("LTP", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLTP);
                this.columnXMAX = new global::System.Data.DataColumn("XMAX", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnXMAX);
                this.columnXMIN = new global::System.Data.DataColumn("XMIN", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnXMIN);
                this.columnYMAX = new global::System.Data.DataColumn("YMAX", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnYMAX);
                this.columnYMIN = new global::System.Data.DataColumn("YMIN", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnYMIN);
                this.column主要街路路線番号 = new global::System.Data.DataColumn("主要街路路線番号", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column主要街路路線番号);
                this.column時点修正率1 = new global::System.Data.DataColumn("時点修正率1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率1);
                this.column時点修正率2 = new global::System.Data.DataColumn("時点修正率2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率2);
                this.column時点修正率3 = new global::System.Data.DataColumn("時点修正率3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率3);
                this.column時点修正率FLG = new global::System.Data.DataColumn("時点修正率FLG", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率FLG);
                this.column用途地域 = new global::System.Data.DataColumn("用途地域", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column用途地域);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnEL}, false));
                this.columnEL.Unique = true;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_RUIJIRow NewM_RUIJIRow() {
                return ((M_RUIJIRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new M_RUIJIRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(M_RUIJIRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.M_RUIJIRowChanged != null)) {
                    this.M_RUIJIRowChanged(this, new M_RUIJIRowChangeEvent(((M_RUIJIRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.M_RUIJIRowChanging != null)) {
                    this.M_RUIJIRowChanging(this, new M_RUIJIRowChangeEvent(((M_RUIJIRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.M_RUIJIRowDeleted != null)) {
                    this.M_RUIJIRowDeleted(this, new M_RUIJIRowChangeEvent(((M_RUIJIRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.M_RUIJIRowDeleting != null)) {
                    this.M_RUIJIRowDeleting(this, new M_RUIJIRowChangeEvent(((M_RUIJIRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveM_RUIJIRow(M_RUIJIRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DSRsn ds = new DSRsn();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "M_RUIJIDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_HYOJNDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnEL;
            
            private global::System.Data.DataColumn columnZNAME;
            
            private global::System.Data.DataColumn columnXMAX;
            
            private global::System.Data.DataColumn columnYMAX;
            
            private global::System.Data.DataColumn columnXMIN;
            
            private global::System.Data.DataColumn columnYMIN;
            
            private global::System.Data.DataColumn column標準宅地番号;
            
            private global::System.Data.DataColumn column基準宅地FLG;
            
            private global::System.Data.DataColumn column住所;
            
            private global::System.Data.DataColumn column地区区分;
            
            private global::System.Data.DataColumn column価格;
            
            private global::System.Data.DataColumn column時点修正率FLG;
            
            private global::System.Data.DataColumn column時点修正率1;
            
            private global::System.Data.DataColumn column時点修正率2;
            
            private global::System.Data.DataColumn column時点修正率3;
            
            private global::System.Data.DataColumn column状況類似番号;
            
            private global::System.Data.DataColumn column時点修正1価格;
            
            private global::System.Data.DataColumn column時点修正2価格;
            
            private global::System.Data.DataColumn column時点修正3価格;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_HYOJNDataTable() {
                this.TableName = "M_HYOJN";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal M_HYOJNDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected M_HYOJNDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ELColumn {
                get {
                    return this.columnEL;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ZNAMEColumn {
                get {
                    return this.columnZNAME;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn XMAXColumn {
                get {
                    return this.columnXMAX;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn YMAXColumn {
                get {
                    return this.columnYMAX;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn XMINColumn {
                get {
                    return this.columnXMIN;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn YMINColumn {
                get {
                    return this.columnYMIN;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 標準宅地番号Column {
                get {
                    return this.column標準宅地番号;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 基準宅地FLGColumn {
                get {
                    return this.column基準宅地FLG;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 住所Column {
                get {
                    return this.column住所;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 地区区分Column {
                get {
                    return this.column地区区分;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 価格Column {
                get {
                    return this.column価格;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率FLGColumn {
                get {
                    return this.column時点修正率FLG;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率1Column {
                get {
                    return this.column時点修正率1;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率2Column {
                get {
                    return this.column時点修正率2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正率3Column {
                get {
                    return this.column時点修正率3;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 状況類似番号Column {
                get {
                    return this.column状況類似番号;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正1価格Column {
                get {
                    return this.column時点修正1価格;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正2価格Column {
                get {
                    return this.column時点修正2価格;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 時点修正3価格Column {
                get {
                    return this.column時点修正3価格;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_HYOJNRow this[int index] {
                get {
                    return ((M_HYOJNRow)(this.Rows[index]));
                }
            }
            
            public event M_HYOJNRowChangeEventHandler M_HYOJNRowChanging;
            
            public event M_HYOJNRowChangeEventHandler M_HYOJNRowChanged;
            
            public event M_HYOJNRowChangeEventHandler M_HYOJNRowDeleting;
            
            public event M_HYOJNRowChangeEventHandler M_HYOJNRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddM_HYOJNRow(M_HYOJNRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_HYOJNRow AddM_HYOJNRow(string EL, string ZNAME, double XMAX, double YMAX, double XMIN, double YMIN, string 標準宅地番号, string 基準宅地FLG, string 住所, string 地区区分, int 価格, string 時点修正率FLG, string 時点修正率1, string 時点修正率2, string 時点修正率3, string 状況類似番号, int 時点修正1価格, int 時点修正2価格, int 時点修正3価格) {
                M_HYOJNRow rowM_HYOJNRow = ((M_HYOJNRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        EL,
                        ZNAME,
                        XMAX,
                        YMAX,
                        XMIN,
                        YMIN,
                        標準宅地番号,
                        基準宅地FLG,
                        住所,
                        地区区分,
                        価格,
                        時点修正率FLG,
                        時点修正率1,
                        時点修正率2,
                        時点修正率3,
                        状況類似番号,
                        時点修正1価格,
                        時点修正2価格,
                        時点修正3価格};
                rowM_HYOJNRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowM_HYOJNRow);
                return rowM_HYOJNRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                M_HYOJNDataTable cln = ((M_HYOJNDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new M_HYOJNDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnEL = base.Columns["EL"];
                this.columnZNAME = base.Columns["ZNAME"];
                this.columnXMAX = base.Columns["XMAX"];
                this.columnYMAX = base.Columns["YMAX"];
                this.columnXMIN = base.Columns["XMIN"];
                this.columnYMIN = base.Columns["YMIN"];
                this.column標準宅地番号 = base.Columns["標準宅地番号"];
                this.column基準宅地FLG = base.Columns["基準宅地FLG"];
                this.column住所 = base.Columns["住所"];
                this.column地区区分 = base.Columns["地区区分"];
                this.column価格 = base.Columns["価格"];
                this.column時点修正率FLG = base.Columns["時点修正率FLG"];
                this.column時点修正率1 = base.Columns["時点修正率1"];
                this.column時点修正率2 = base.Columns["時点修正率2"];
                this.column時点修正率3 = base.Columns["時点修正率3"];
                this.column状況類似番号 = base.Columns["状況類似番号"];
                this.column時点修正1価格 = base.Columns["時点修正1価格"];
                this.column時点修正2価格 = base.Columns["時点修正2価格"];
                this.column時点修正3価格 = base.Columns["時点修正3価格"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnEL = new global::System.Data.DataColumn("EL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEL);
                this.columnZNAME = new global::System.Data.DataColumn("ZNAME", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNAME);
                this.columnXMAX = new global::System.Data.DataColumn("XMAX", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnXMAX);
                this.columnYMAX = new global::System.Data.DataColumn("YMAX", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnYMAX);
                this.columnXMIN = new global::System.Data.DataColumn("XMIN", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnXMIN);
                this.columnYMIN = new global::System.Data.DataColumn("YMIN", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnYMIN);
                this.column標準宅地番号 = new global::System.Data.DataColumn("標準宅地番号", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column標準宅地番号);
                this.column基準宅地FLG = new global::System.Data.DataColumn("基準宅地FLG", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column基準宅地FLG);
                this.column住所 = new global::System.Data.DataColumn("住所", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column住所);
                this.column地区区分 = new global::System.Data.DataColumn("地区区分", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column地区区分);
                this.column価格 = new global::System.Data.DataColumn("価格", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column価格);
                this.column時点修正率FLG = new global::System.Data.DataColumn("時点修正率FLG", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率FLG);
                this.column時点修正率1 = new global::System.Data.DataColumn("時点修正率1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率1);
                this.column時点修正率2 = new global::System.Data.DataColumn("時点修正率2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率2);
                this.column時点修正率3 = new global::System.Data.DataColumn("時点修正率3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正率3);
                this.column状況類似番号 = new global::System.Data.DataColumn("状況類似番号", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column状況類似番号);
                this.column時点修正1価格 = new global::System.Data.DataColumn("時点修正1価格", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正1価格);
                this.column時点修正2価格 = new global::System.Data.DataColumn("時点修正2価格", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正2価格);
                this.column時点修正3価格 = new global::System.Data.DataColumn("時点修正3価格", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column時点修正3価格);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("DSRsnKey1", new global::System.Data.DataColumn[] {
                                this.columnEL}, false));
                this.columnEL.Unique = true;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_HYOJNRow NewM_HYOJNRow() {
                return ((M_HYOJNRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new M_HYOJNRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(M_HYOJNRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.M_HYOJNRowChanged != null)) {
                    this.M_HYOJNRowChanged(this, new M_HYOJNRowChangeEvent(((M_HYOJNRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.M_HYOJNRowChanging != null)) {
                    this.M_HYOJNRowChanging(this, new M_HYOJNRowChangeEvent(((M_HYOJNRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.M_HYOJNRowDeleted != null)) {
                    this.M_HYOJNRowDeleted(this, new M_HYOJNRowChangeEvent(((M_HYOJNRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.M_HYOJNRowDeleting != null)) {
                    this.M_HYOJNRowDeleting(this, new M_HYOJNRowChangeEvent(((M_HYOJNRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveM_HYOJNRow(M_HYOJNRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DSRsn ds = new DSRsn();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "M_HYOJNDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_ROSENRow : global::System.Data.DataRow {
            
            private M_ROSENDataTable tableM_ROSEN;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal M_ROSENRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableM_ROSEN = ((M_ROSENDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EL {
                get {
                    try {
                        return ((string)(this[this.tableM_ROSEN.ELColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'EL\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.ELColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double XMAX {
                get {
                    try {
                        return ((double)(this[this.tableM_ROSEN.XMAXColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'XMAX\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.XMAXColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double XMIN {
                get {
                    try {
                        return ((double)(this[this.tableM_ROSEN.XMINColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'XMIN\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.XMINColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double YMAX {
                get {
                    try {
                        return ((double)(this[this.tableM_ROSEN.YMAXColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'YMAX\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.YMAXColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double YMIN {
                get {
                    try {
                        return ((double)(this[this.tableM_ROSEN.YMINColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'YMIN\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.YMINColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ZNAME {
                get {
                    try {
                        return ((string)(this[this.tableM_ROSEN.ZNAMEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'ZNAME\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.ZNAMEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 主要街路FLG {
                get {
                    try {
                        return ((string)(this[this.tableM_ROSEN.主要街路FLGColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'主要街路FLG\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.主要街路FLGColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 新路線価 {
                get {
                    try {
                        return ((double)(this[this.tableM_ROSEN.新路線価Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'新路線価\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.新路線価Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int 時点修正1価格 {
                get {
                    try {
                        return ((int)(this[this.tableM_ROSEN.時点修正1価格Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'時点修正1価格\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.時点修正1価格Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int 時点修正2価格 {
                get {
                    try {
                        return ((int)(this[this.tableM_ROSEN.時点修正2価格Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'時点修正2価格\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.時点修正2価格Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int 時点修正3価格 {
                get {
                    try {
                        return ((int)(this[this.tableM_ROSEN.時点修正3価格Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'時点修正3価格\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.時点修正3価格Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率1 {
                get {
                    try {
                        return ((string)(this[this.tableM_ROSEN.時点修正率1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'時点修正率1\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.時点修正率1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率2 {
                get {
                    try {
                        return ((string)(this[this.tableM_ROSEN.時点修正率2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'時点修正率2\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.時点修正率2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率3 {
                get {
                    try {
                        return ((string)(this[this.tableM_ROSEN.時点修正率3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'時点修正率3\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.時点修正率3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率FLG {
                get {
                    try {
                        return ((string)(this[this.tableM_ROSEN.時点修正率FLGColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'時点修正率FLG\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.時点修正率FLGColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 状況類似番号 {
                get {
                    try {
                        return ((string)(this[this.tableM_ROSEN.状況類似番号Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'状況類似番号\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.状況類似番号Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 用途区分 {
                get {
                    try {
                        return ((string)(this[this.tableM_ROSEN.用途区分Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'用途区分\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.用途区分Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 総合調整格差率 {
                get {
                    try {
                        return ((double)(this[this.tableM_ROSEN.総合調整格差率Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'総合調整格差率\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.総合調整格差率Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 総括格差率 {
                get {
                    try {
                        return ((double)(this[this.tableM_ROSEN.総括格差率Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'総括格差率\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.総括格差率Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int 路線価格 {
                get {
                    try {
                        return ((int)(this[this.tableM_ROSEN.路線価格Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'路線価格\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.路線価格Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 路線番号 {
                get {
                    try {
                        return ((string)(this[this.tableM_ROSEN.路線番号Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_ROSEN\' にある列 \'路線番号\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_ROSEN.路線番号Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsELNull() {
                return this.IsNull(this.tableM_ROSEN.ELColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetELNull() {
                this[this.tableM_ROSEN.ELColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsXMAXNull() {
                return this.IsNull(this.tableM_ROSEN.XMAXColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetXMAXNull() {
                this[this.tableM_ROSEN.XMAXColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsXMINNull() {
                return this.IsNull(this.tableM_ROSEN.XMINColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetXMINNull() {
                this[this.tableM_ROSEN.XMINColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsYMAXNull() {
                return this.IsNull(this.tableM_ROSEN.YMAXColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetYMAXNull() {
                this[this.tableM_ROSEN.YMAXColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsYMINNull() {
                return this.IsNull(this.tableM_ROSEN.YMINColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetYMINNull() {
                this[this.tableM_ROSEN.YMINColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZNAMENull() {
                return this.IsNull(this.tableM_ROSEN.ZNAMEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZNAMENull() {
                this[this.tableM_ROSEN.ZNAMEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is主要街路FLGNull() {
                return this.IsNull(this.tableM_ROSEN.主要街路FLGColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set主要街路FLGNull() {
                this[this.tableM_ROSEN.主要街路FLGColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is新路線価Null() {
                return this.IsNull(this.tableM_ROSEN.新路線価Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set新路線価Null() {
                this[this.tableM_ROSEN.新路線価Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正1価格Null() {
                return this.IsNull(this.tableM_ROSEN.時点修正1価格Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正1価格Null() {
                this[this.tableM_ROSEN.時点修正1価格Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正2価格Null() {
                return this.IsNull(this.tableM_ROSEN.時点修正2価格Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正2価格Null() {
                this[this.tableM_ROSEN.時点修正2価格Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正3価格Null() {
                return this.IsNull(this.tableM_ROSEN.時点修正3価格Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正3価格Null() {
                this[this.tableM_ROSEN.時点修正3価格Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率1Null() {
                return this.IsNull(this.tableM_ROSEN.時点修正率1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率1Null() {
                this[this.tableM_ROSEN.時点修正率1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率2Null() {
                return this.IsNull(this.tableM_ROSEN.時点修正率2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率2Null() {
                this[this.tableM_ROSEN.時点修正率2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率3Null() {
                return this.IsNull(this.tableM_ROSEN.時点修正率3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率3Null() {
                this[this.tableM_ROSEN.時点修正率3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率FLGNull() {
                return this.IsNull(this.tableM_ROSEN.時点修正率FLGColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率FLGNull() {
                this[this.tableM_ROSEN.時点修正率FLGColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is状況類似番号Null() {
                return this.IsNull(this.tableM_ROSEN.状況類似番号Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set状況類似番号Null() {
                this[this.tableM_ROSEN.状況類似番号Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is用途区分Null() {
                return this.IsNull(this.tableM_ROSEN.用途区分Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set用途区分Null() {
                this[this.tableM_ROSEN.用途区分Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is総合調整格差率Null() {
                return this.IsNull(this.tableM_ROSEN.総合調整格差率Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set総合調整格差率Null() {
                this[this.tableM_ROSEN.総合調整格差率Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is総括格差率Null() {
                return this.IsNull(this.tableM_ROSEN.総括格差率Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set総括格差率Null() {
                this[this.tableM_ROSEN.総括格差率Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is路線価格Null() {
                return this.IsNull(this.tableM_ROSEN.路線価格Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set路線価格Null() {
                this[this.tableM_ROSEN.路線価格Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is路線番号Null() {
                return this.IsNull(this.tableM_ROSEN.路線番号Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set路線番号Null() {
                this[this.tableM_ROSEN.路線番号Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_RUIJIRow : global::System.Data.DataRow {
            
            private M_RUIJIDataTable tableM_RUIJI;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal M_RUIJIRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableM_RUIJI = ((M_RUIJIDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EL {
                get {
                    try {
                        return ((string)(this[this.tableM_RUIJI.ELColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'EL\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.ELColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string JkoNo {
                get {
                    try {
                        return ((string)(this[this.tableM_RUIJI.JkoNoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'JkoNo\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.JkoNoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int LTP {
                get {
                    try {
                        return ((int)(this[this.tableM_RUIJI.LTPColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'LTP\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.LTPColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double XMAX {
                get {
                    try {
                        return ((double)(this[this.tableM_RUIJI.XMAXColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'XMAX\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.XMAXColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double XMIN {
                get {
                    try {
                        return ((double)(this[this.tableM_RUIJI.XMINColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'XMIN\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.XMINColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double YMAX {
                get {
                    try {
                        return ((double)(this[this.tableM_RUIJI.YMAXColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'YMAX\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.YMAXColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double YMIN {
                get {
                    try {
                        return ((double)(this[this.tableM_RUIJI.YMINColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'YMIN\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.YMINColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 主要街路路線番号 {
                get {
                    try {
                        return ((string)(this[this.tableM_RUIJI.主要街路路線番号Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'主要街路路線番号\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.主要街路路線番号Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率1 {
                get {
                    try {
                        return ((string)(this[this.tableM_RUIJI.時点修正率1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'時点修正率1\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.時点修正率1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率2 {
                get {
                    try {
                        return ((string)(this[this.tableM_RUIJI.時点修正率2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'時点修正率2\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.時点修正率2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率3 {
                get {
                    try {
                        return ((string)(this[this.tableM_RUIJI.時点修正率3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'時点修正率3\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.時点修正率3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率FLG {
                get {
                    try {
                        return ((string)(this[this.tableM_RUIJI.時点修正率FLGColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'時点修正率FLG\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.時点修正率FLGColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 用途地域 {
                get {
                    try {
                        return ((string)(this[this.tableM_RUIJI.用途地域Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_RUIJI\' にある列 \'用途地域\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_RUIJI.用途地域Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsELNull() {
                return this.IsNull(this.tableM_RUIJI.ELColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetELNull() {
                this[this.tableM_RUIJI.ELColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsJkoNoNull() {
                return this.IsNull(this.tableM_RUIJI.JkoNoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetJkoNoNull() {
                this[this.tableM_RUIJI.JkoNoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLTPNull() {
                return this.IsNull(this.tableM_RUIJI.LTPColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLTPNull() {
                this[this.tableM_RUIJI.LTPColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsXMAXNull() {
                return this.IsNull(this.tableM_RUIJI.XMAXColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetXMAXNull() {
                this[this.tableM_RUIJI.XMAXColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsXMINNull() {
                return this.IsNull(this.tableM_RUIJI.XMINColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetXMINNull() {
                this[this.tableM_RUIJI.XMINColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsYMAXNull() {
                return this.IsNull(this.tableM_RUIJI.YMAXColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetYMAXNull() {
                this[this.tableM_RUIJI.YMAXColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsYMINNull() {
                return this.IsNull(this.tableM_RUIJI.YMINColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetYMINNull() {
                this[this.tableM_RUIJI.YMINColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is主要街路路線番号Null() {
                return this.IsNull(this.tableM_RUIJI.主要街路路線番号Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set主要街路路線番号Null() {
                this[this.tableM_RUIJI.主要街路路線番号Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率1Null() {
                return this.IsNull(this.tableM_RUIJI.時点修正率1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率1Null() {
                this[this.tableM_RUIJI.時点修正率1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率2Null() {
                return this.IsNull(this.tableM_RUIJI.時点修正率2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率2Null() {
                this[this.tableM_RUIJI.時点修正率2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率3Null() {
                return this.IsNull(this.tableM_RUIJI.時点修正率3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率3Null() {
                this[this.tableM_RUIJI.時点修正率3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率FLGNull() {
                return this.IsNull(this.tableM_RUIJI.時点修正率FLGColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率FLGNull() {
                this[this.tableM_RUIJI.時点修正率FLGColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is用途地域Null() {
                return this.IsNull(this.tableM_RUIJI.用途地域Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set用途地域Null() {
                this[this.tableM_RUIJI.用途地域Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_HYOJNRow : global::System.Data.DataRow {
            
            private M_HYOJNDataTable tableM_HYOJN;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal M_HYOJNRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableM_HYOJN = ((M_HYOJNDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EL {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.ELColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'EL\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.ELColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ZNAME {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.ZNAMEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'ZNAME\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.ZNAMEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double XMAX {
                get {
                    try {
                        return ((double)(this[this.tableM_HYOJN.XMAXColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'XMAX\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.XMAXColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double YMAX {
                get {
                    try {
                        return ((double)(this[this.tableM_HYOJN.YMAXColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'YMAX\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.YMAXColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double XMIN {
                get {
                    try {
                        return ((double)(this[this.tableM_HYOJN.XMINColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'XMIN\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.XMINColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double YMIN {
                get {
                    try {
                        return ((double)(this[this.tableM_HYOJN.YMINColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'YMIN\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.YMINColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 標準宅地番号 {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.標準宅地番号Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'標準宅地番号\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.標準宅地番号Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 基準宅地FLG {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.基準宅地FLGColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'基準宅地FLG\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.基準宅地FLGColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 住所 {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.住所Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'住所\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.住所Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 地区区分 {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.地区区分Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'地区区分\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.地区区分Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int 価格 {
                get {
                    try {
                        return ((int)(this[this.tableM_HYOJN.価格Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'価格\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.価格Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率FLG {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.時点修正率FLGColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'時点修正率FLG\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.時点修正率FLGColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率1 {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.時点修正率1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'時点修正率1\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.時点修正率1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率2 {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.時点修正率2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'時点修正率2\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.時点修正率2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 時点修正率3 {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.時点修正率3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'時点修正率3\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.時点修正率3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 状況類似番号 {
                get {
                    try {
                        return ((string)(this[this.tableM_HYOJN.状況類似番号Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'状況類似番号\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.状況類似番号Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int 時点修正1価格 {
                get {
                    try {
                        return ((int)(this[this.tableM_HYOJN.時点修正1価格Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'時点修正1価格\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.時点修正1価格Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int 時点修正2価格 {
                get {
                    try {
                        return ((int)(this[this.tableM_HYOJN.時点修正2価格Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'時点修正2価格\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.時点修正2価格Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int 時点修正3価格 {
                get {
                    try {
                        return ((int)(this[this.tableM_HYOJN.時点修正3価格Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_HYOJN\' にある列 \'時点修正3価格\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_HYOJN.時点修正3価格Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsELNull() {
                return this.IsNull(this.tableM_HYOJN.ELColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetELNull() {
                this[this.tableM_HYOJN.ELColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZNAMENull() {
                return this.IsNull(this.tableM_HYOJN.ZNAMEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZNAMENull() {
                this[this.tableM_HYOJN.ZNAMEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsXMAXNull() {
                return this.IsNull(this.tableM_HYOJN.XMAXColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetXMAXNull() {
                this[this.tableM_HYOJN.XMAXColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsYMAXNull() {
                return this.IsNull(this.tableM_HYOJN.YMAXColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetYMAXNull() {
                this[this.tableM_HYOJN.YMAXColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsXMINNull() {
                return this.IsNull(this.tableM_HYOJN.XMINColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetXMINNull() {
                this[this.tableM_HYOJN.XMINColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsYMINNull() {
                return this.IsNull(this.tableM_HYOJN.YMINColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetYMINNull() {
                this[this.tableM_HYOJN.YMINColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is標準宅地番号Null() {
                return this.IsNull(this.tableM_HYOJN.標準宅地番号Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set標準宅地番号Null() {
                this[this.tableM_HYOJN.標準宅地番号Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is基準宅地FLGNull() {
                return this.IsNull(this.tableM_HYOJN.基準宅地FLGColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set基準宅地FLGNull() {
                this[this.tableM_HYOJN.基準宅地FLGColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is住所Null() {
                return this.IsNull(this.tableM_HYOJN.住所Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set住所Null() {
                this[this.tableM_HYOJN.住所Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is地区区分Null() {
                return this.IsNull(this.tableM_HYOJN.地区区分Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set地区区分Null() {
                this[this.tableM_HYOJN.地区区分Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is価格Null() {
                return this.IsNull(this.tableM_HYOJN.価格Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set価格Null() {
                this[this.tableM_HYOJN.価格Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率FLGNull() {
                return this.IsNull(this.tableM_HYOJN.時点修正率FLGColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率FLGNull() {
                this[this.tableM_HYOJN.時点修正率FLGColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率1Null() {
                return this.IsNull(this.tableM_HYOJN.時点修正率1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率1Null() {
                this[this.tableM_HYOJN.時点修正率1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率2Null() {
                return this.IsNull(this.tableM_HYOJN.時点修正率2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率2Null() {
                this[this.tableM_HYOJN.時点修正率2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正率3Null() {
                return this.IsNull(this.tableM_HYOJN.時点修正率3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正率3Null() {
                this[this.tableM_HYOJN.時点修正率3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is状況類似番号Null() {
                return this.IsNull(this.tableM_HYOJN.状況類似番号Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set状況類似番号Null() {
                this[this.tableM_HYOJN.状況類似番号Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正1価格Null() {
                return this.IsNull(this.tableM_HYOJN.時点修正1価格Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正1価格Null() {
                this[this.tableM_HYOJN.時点修正1価格Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正2価格Null() {
                return this.IsNull(this.tableM_HYOJN.時点修正2価格Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正2価格Null() {
                this[this.tableM_HYOJN.時点修正2価格Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is時点修正3価格Null() {
                return this.IsNull(this.tableM_HYOJN.時点修正3価格Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set時点修正3価格Null() {
                this[this.tableM_HYOJN.時点修正3価格Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_ROSENRowChangeEvent : global::System.EventArgs {
            
            private M_ROSENRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_ROSENRowChangeEvent(M_ROSENRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_ROSENRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_RUIJIRowChangeEvent : global::System.EventArgs {
            
            private M_RUIJIRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_RUIJIRowChangeEvent(M_RUIJIRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_RUIJIRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_HYOJNRowChangeEvent : global::System.EventArgs {
            
            private M_HYOJNRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_HYOJNRowChangeEvent(M_HYOJNRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_HYOJNRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}

#pragma warning restore 1591
