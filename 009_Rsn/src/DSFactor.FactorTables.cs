namespace Rsn {
    
    
    public partial class DSFactor : global::System.Data.DataSet {

        public partial class 直接格差率DataTable : global::Rsn.Factor.FactorDetailsTBL, global::System.Collections.IEnumerable {

            /// <summary>
            /// This is the schema provider for this table. It returns a complex type made of an XML
            /// Schema part and a diffgram part, and it adds the DSFactor schema to xs when no
            /// matching one is present.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                // The separate DSFactor instance is used only to read its Namespace and
                // serializable schema.
                DSFactor ds = new DSFactor();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                // Exactly one diffgram element is expected, since only MinOccurs is raised to 1.
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                // The fixed value must equal this class's name.
                attribute2.FixedValue = "直接格差率DataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                // The byte comparison runs only when xs already holds something for this target
                // namespace; otherwise control falls through to the Add.
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            // s2 is shared by all candidates in the loop, so it is truncated to
                            // zero length, which also rewinds it, before each write.
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                // Rewinds both buffers; the writes above left them at their ends.
                                s1.Position = 0;
                                s2.Position = 0;
                                // The loop body is empty because ReadByte does the work and
                                // advances both streams; the condition alone decides when to stop.
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                // A scan that consumed all of s1 is treated as finding the dataset
                                // schema already present, and xs is left unchanged.
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        // The cleanup runs on the early return inside the loop as well as on
                        // normal exit.
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                // The dataset schema is added only on this path, so a repeated call against the
                // same set can find it again and return early.
                xs.Add(dsSchema);
                return type;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class 要因数値DataTable : global::Rsn.Factor.FactorDetailsTBL, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// The table holds columns コード, 範囲1, 範囲2 and thirty numbered columns. Each field is
            /// exposed through a matching read-only Column property.
            /// </summary>
            private global::System.Data.DataColumn columnコード;
            
            private global::System.Data.DataColumn column範囲1;
            
            private global::System.Data.DataColumn column範囲2;
            
            private global::System.Data.DataColumn column_01;
            
            private global::System.Data.DataColumn column_02;
            
            private global::System.Data.DataColumn column_03;
            
            private global::System.Data.DataColumn column_04;
            
            private global::System.Data.DataColumn column_05;
            
            private global::System.Data.DataColumn column_06;
            
            private global::System.Data.DataColumn column_07;
            
            private global::System.Data.DataColumn column_08;
            
            private global::System.Data.DataColumn column_09;
            
            private global::System.Data.DataColumn column_10;
            
            private global::System.Data.DataColumn column_11;
            
            private global::System.Data.DataColumn column_12;
            
            private global::System.Data.DataColumn column_13;
            
            private global::System.Data.DataColumn column_14;
            
            private global::System.Data.DataColumn column_15;
            
            private global::System.Data.DataColumn column_16;
            
            private global::System.Data.DataColumn column_17;
            
            private global::System.Data.DataColumn column_18;
            
            private global::System.Data.DataColumn column_19;
            
            private global::System.Data.DataColumn column_20;
            
            private global::System.Data.DataColumn column_21;
            
            private global::System.Data.DataColumn column_22;
            
            private global::System.Data.DataColumn column_23;
            
            private global::System.Data.DataColumn column_24;
            
            private global::System.Data.DataColumn column_25;
            
            private global::System.Data.DataColumn column_26;
            
            private global::System.Data.DataColumn column_27;
            
            private global::System.Data.DataColumn column_28;
            
            private global::System.Data.DataColumn column_29;
            
            private global::System.Data.DataColumn column_30;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因数値DataTable() {
                // The table name is set before InitClass builds the columns.
                this.TableName = "要因数値";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal 要因数値DataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // The source must belong to a DataSet, because its DataSet is dereferenced here.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // The cultures are compared by string form; the source's Locale is copied only
                // when it differs from its DataSet's.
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
            public global::System.Data.DataColumn コードColumn {
                get {
                    return this.columnコード;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 範囲1Column {
                get {
                    return this.column範囲1;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 範囲2Column {
                get {
                    return this.column範囲2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _01Column {
                get {
                    return this.column_01;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _02Column {
                get {
                    return this.column_02;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _03Column {
                get {
                    return this.column_03;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _04Column {
                get {
                    return this.column_04;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _05Column {
                get {
                    return this.column_05;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _06Column {
                get {
                    return this.column_06;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _07Column {
                get {
                    return this.column_07;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _08Column {
                get {
                    return this.column_08;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _09Column {
                get {
                    return this.column_09;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _10Column {
                get {
                    return this.column_10;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _11Column {
                get {
                    return this.column_11;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _12Column {
                get {
                    return this.column_12;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _13Column {
                get {
                    return this.column_13;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _14Column {
                get {
                    return this.column_14;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _15Column {
                get {
                    return this.column_15;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _16Column {
                get {
                    return this.column_16;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _17Column {
                get {
                    return this.column_17;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _18Column {
                get {
                    return this.column_18;
                }
            }
        }
        
        /// <summary>
        /// XmlSchemaProviderAttribute makes XML serialization take this table's schema from
        /// GetTypedTableSchema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class 要因コードDataTable : global::Rsn.Factor.FactorDetailsTBL, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// This table holds a string コード column, a string 項目 column, and thirty double columns
            /// named "01" to "30".
            /// </summary>
            private global::System.Data.DataColumn columnコード;
            
            private global::System.Data.DataColumn column項目;
            
            private global::System.Data.DataColumn column_01;
            
            private global::System.Data.DataColumn column_02;
            
            private global::System.Data.DataColumn column_03;
            
            private global::System.Data.DataColumn column_04;
            
            private global::System.Data.DataColumn column_05;
            
            private global::System.Data.DataColumn column_06;
            
            private global::System.Data.DataColumn column_07;
            
            private global::System.Data.DataColumn column_08;
            
            private global::System.Data.DataColumn column_09;
            
            private global::System.Data.DataColumn column_10;
            
            private global::System.Data.DataColumn column_11;
            
            private global::System.Data.DataColumn column_12;
            
            private global::System.Data.DataColumn column_13;
            
            private global::System.Data.DataColumn column_14;
            
            private global::System.Data.DataColumn column_15;
            
            private global::System.Data.DataColumn column_16;
            
            private global::System.Data.DataColumn column_17;
            
            private global::System.Data.DataColumn column_18;
            
            private global::System.Data.DataColumn column_19;
            
            private global::System.Data.DataColumn column_20;
            
            private global::System.Data.DataColumn column_21;
            
            private global::System.Data.DataColumn column_22;
            
            private global::System.Data.DataColumn column_23;
            
            private global::System.Data.DataColumn column_24;
            
            private global::System.Data.DataColumn column_25;
            
            private global::System.Data.DataColumn column_26;
            
            private global::System.Data.DataColumn column_27;
            
            private global::System.Data.DataColumn column_28;
            
            private global::System.Data.DataColumn column_29;
            
            private global::System.Data.DataColumn column_30;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因コードDataTable() {
                this.TableName = "要因コード";
                // BeginInit and EndInit bracket InitClass, so the table stays in initialization
                // mode while its columns are added.
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// InitClass does not run here, so the column fields stay null until InitVars is
            /// called.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal 要因コードDataTable(global::System.Data.DataTable table) {
                // The name is always copied. CaseSensitive, Locale and Namespace are copied only
                // when the source overrides its DataSet's value, so a setting the source inherits
                // stays inherited.
                this.TableName = table.TableName;
                // table.DataSet is read without a check, so the source table must belong to a
                // DataSet.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their string form, so two distinct objects for the same
                // culture count as equal.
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
            public global::System.Data.DataColumn コードColumn {
                get {
                    return this.columnコード;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn 項目Column {
                get {
                    return this.column項目;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _01Column {
                get {
                    return this.column_01;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _02Column {
                get {
                    return this.column_02;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _03Column {
                get {
                    return this.column_03;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _04Column {
                get {
                    return this.column_04;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _05Column {
                get {
                    return this.column_05;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _06Column {
                get {
                    return this.column_06;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _07Column {
                get {
                    return this.column_07;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _08Column {
                get {
                    return this.column_08;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _09Column {
                get {
                    return this.column_09;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _10Column {
                get {
                    return this.column_10;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _11Column {
                get {
                    return this.column_11;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _12Column {
                get {
                    return this.column_12;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _13Column {
                get {
                    return this.column_13;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _14Column {
                get {
                    return this.column_14;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _15Column {
                get {
                    return this.column_15;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _16Column {
                get {
                    return this.column_16;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _17Column {
                get {
                    return this.column_17;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _18Column {
                get {
                    return this.column_18;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _19Column {
                get {
                    return this.column_19;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _20Column {
                get {
                    return this.column_20;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _21Column {
                get {
                    return this.column_21;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _22Column {
                get {
                    return this.column_22;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _23Column {
                get {
                    return this.column_23;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _24Column {
                get {
                    return this.column_24;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _25Column {
                get {
                    return this.column_25;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _26Column {
                get {
                    return this.column_26;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _27Column {
                get {
                    return this.column_27;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _28Column {
                get {
                    return this.column_28;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _29Column {
                get {
                    return this.column_29;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn _30Column {
                get {
                    return this.column_30;
                }
            }

            /// <summary>
            /// This counts every row in the collection, including rows marked Deleted that have not
            /// been accepted yet.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因コードRow this[int index] {
                get {
                    return ((要因コードRow)(this.Rows[index]));
                }
            }
            
            public event 要因コードRowChangeEventHandler 要因コードRowChanging;
            
            public event 要因コードRowChangeEventHandler 要因コードRowChanged;
            
            public event 要因コードRowChangeEventHandler 要因コードRowDeleting;
            
            public event 要因コードRowChangeEventHandler 要因コードRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Add要因コードRow(要因コードRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Every numeric parameter is a non-nullable double, so this overload always fills all
            /// thirty numeric columns. A row that leaves some of them DBNull has to be built
            /// through New要因コードRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因コードRow Add要因コードRow(string コード, string 項目, double _01, double _02, double _03, double _04, double _05, double _06, double _07, double _08, double _09, double _10, double _11, double _12, double _13, double _14, double _15, double _16, double _17, double _18, double _19, double _20, double _21, double _22, double _23, double _24, double _25, double _26, double _27, double _28, double _29, double _30) {
                要因コードRow rowAdd要因コードRow = ((要因コードRow)(this.NewRow()));
                // Each value's position must equal its column's index from InitClass, because
                // ItemArray assigns by position, not by name.
                object[] columnValuesArray = new object[] {
                        コード,
                        項目,
                        _01,
                        _02,
                        _03,
                        _04,
                        _05,
                        _06,
                        _07,
                        _08,
                        _09,
                        _10,
                        _11,
                        _12,
                        _13,
                        _14,
                        _15,
                        _16,
                        _17,
                        _18,
                        _19,
                        _20,
                        _21,
                        _22,
                        _23,
                        _24,
                        _25,
                        _26,
                        _27,
                        _28,
                        _29,
                        _30};
                // The 32 values cover the 32 columns in order, so every column is set before the
                // row joins the table.
                rowAdd要因コードRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowAdd要因コードRow);
                return rowAdd要因コードRow;
            }
            
            /// <summary>
            /// The enumerator returns the Rows collection as it stands, deleted rows included, and
            /// each item is a 要因コードRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                // base.Clone builds the copy through CreateInstance and gives it this table's
                // columns. InitVars then rebinds the typed column fields by name, so the clone's
                // accessors return the clone's own columns.
                要因コードDataTable cln = ((要因コードDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// This lets the base DataTable create copies as 要因コードDataTable rather than as a plain
            /// DataTable. The cast in Clone relies on it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new 要因コードDataTable();
            }
            
            /// <summary>
            /// This points every column field at the column the table currently holds under the
            /// same name. The names must match those given in InitClass exactly.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                // A name lookup that finds no column yields null, so a renamed column leaves its
                // accessor returning null instead of throwing.
                this.columnコード = base.Columns["コード"];
                this.column項目 = base.Columns["項目"];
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
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                // Columns are added in the order the Add要因コードRow value array expects: コード, 項目,
                // then 01 to 30. Reordering them shifts values between columns without any error,
                // because all thirty numeric columns share the double type.
                this.columnコード = new global::System.Data.DataColumn("コード", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnコード);
                this.column項目 = new global::System.Data.DataColumn("項目", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column項目);
                // The columns are named by the bare digits "01" to "30". The fields and accessors
                // carry a leading underscore because a C# identifier cannot start with a digit.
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
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因コードRow New要因コードRow() {
                // The new row is detached and not yet in the table. Its numeric columns stay
                // DBNull until they are set, and it must be added with Add要因コードRow.
                return ((要因コードRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base DataTable calls this for every new row, which is why rows from NewRow can
            /// be cast to 要因コードRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new 要因コードRow(builder);
            }
            
            /// <summary>
            /// The base DataTable uses this type whenever it creates arrays of rows for this table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(要因コードRow);
            }
            
            /// <summary>
            /// The base call comes first, so subscribers to the plain RowChanged event are notified
            /// before 要因コードRowChanged subscribers.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                // The typed event is raised only when it has subscribers. Casting to 要因コードRow
                // holds because NewRowFromBuilder creates only that row type.
                if ((this.要因コードRowChanged != null)) {
                    this.要因コードRowChanged(this, new 要因コードRowChangeEvent(((要因コードRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.要因コードRowChanging != null)) {
                    this.要因コードRowChanging(this, new 要因コードRowChangeEvent(((要因コードRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                // The row passed on has already been deleted, so handlers can read its values only
                // through the Original version.
                base.OnRowDeleted(e);
                if ((this.要因コードRowDeleted != null)) {
                    this.要因コードRowDeleted(this, new 要因コードRowChangeEvent(((要因コードRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                // The deleting event fires before the row changes state, so handlers can still
                // read its current values.
                base.OnRowDeleting(e);
                if ((this.要因コードRowDeleting != null)) {
                    this.要因コードRowDeleting(this, new 要因コードRowChangeEvent(((要因コードRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Rows.Remove deletes and accepts the row in one step, which detaches it. No pending
            /// deletion remains for a later update; a deletion that must be kept uses the row's
            /// Delete instead.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Remove要因コードRow(要因コードRow row) {
                this.Rows.Remove(row);
            }
            
            /// <summary>
            /// This is the schema provider named by XmlSchemaProviderAttribute. It describes the
            /// table as an XML Schema part plus a diffgram part, and it puts the dataset schema
            /// into xs when it is not already there.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                // A separate DSFactor instance supplies the namespace and the schema. This keeps
                // the fixed attribute value and the added schema tied to the same dataset
                // definition.
                DSFactor ds = new DSFactor();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                // MinOccurs 0 with MaxOccurs decimal.MaxValue makes the XML Schema element
                // optional and unbounded.
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                // The diffgram element is required. MinOccurs is 1, and MaxOccurs keeps its
                // default of 1.
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                // FixedValue pins the attribute to the dataset's namespace, so a document that
                // carries another value does not match this type.
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                // The fixed table type name must equal this class's name.
                attribute2.FixedValue = "要因コードDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                // Only schemas with the dataset's target namespace are compared. If the set holds
                // none, the comparison is skipped and dsSchema is added directly.
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        // The dataset schema is serialized once, before the loop, and serves as
                        // the reference for every candidate in the same namespace.
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            // The buffer is reused for every candidate schema, so it is emptied
                            // first. SetLength(0) also moves Position back to zero; without it,
                            // each candidate would be written after the previous one's bytes and
                            // the length test below would fail.
                            s2.SetLength(0);
                            schema.Write(s2);
                            // A candidate whose serialized length differs is passed over without
                            // reading any bytes.
                            if ((s1.Length == s2.Length)) {
                                // Both Write calls leave their stream positioned at the end, so
                                // both are rewound before the byte scan.
                                s1.Position = 0;
                                s2.Position = 0;
                                // Walks the two equal-length buffers in step, one byte from each
                                // per pass. It stops at the end of s1 or at the first pair that
                                // differs.
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                // Reaching the end of s1 counts as a match, so the type is
                                // returned without adding dsSchema a second time.
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        // Both buffers are closed in finally, so they are released on the early
                        // return and when Write throws.
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                // Reached when the namespace is new to the set or no candidate matched. Both this
                // path and the early return give back the same complex type.
                xs.Add(dsSchema);
                return type;
            }
        }
    }
}

#pragma warning restore 1591
