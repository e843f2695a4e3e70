namespace Rsn {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class DSFactor : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class 要因コードRow : global::System.Data.DataRow {

            /// <summary>
            /// Typed view of column 15. A read unboxes the cell as a double and a write stores a
            /// boxed double, so this property cannot express an empty cell. Use Is_15Null and
            /// Set_15Null for that state.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _15 {
                get {
                    try {
                        // The cast is an unboxing conversion, so it succeeds only when the cell
                        // holds a double. A DBNull cell makes it throw InvalidCastException, which
                        // the catch below turns into StrongTypingException.
                        return ((double)(this[this.table要因コード._15Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The original cast failure is kept as the inner exception. The message
                        // names both the table and the column, so a failure can be traced among
                        // the thirty near-identical columns.
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'15\' の値は DBNull です。", e);
                    }
                }
                set {
                    // Writing through the DataRow indexer raises the table's column-changing and
                    // column-changed events. For a row already in the table, it also marks the row
                    // Modified, so this is not a plain field store.
                    this[this.table要因コード._15Column] = value;
                }
            }
            
            /// <summary>
            /// Same contract as _15: check Is_16Null before reading, because an empty cell throws
            /// instead of yielding a default of zero.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _16 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._16Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'16\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._16Column] = value;
                }
            }
            
            /// <summary>
            /// Columns _17 through _30 follow the same rules: reads throw StrongTypingException on
            /// DBNull, and writes go through the indexer with its events and row-state change.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _17 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._17Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'17\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._17Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _18 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._18Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'18\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._18Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _19 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._19Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'19\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._19Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _20 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._20Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'20\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._20Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _21 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._21Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'21\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._21Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _22 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._22Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'22\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._22Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _23 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._23Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'23\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._23Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _24 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._24Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'24\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._24Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _25 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._25Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'25\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._25Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _26 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._26Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'26\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._26Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _27 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._27Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'27\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._27Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _28 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._28Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'28\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._28Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _29 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._29Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'29\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._29Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _30 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._30Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'30\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._30Column] = value;
                }
            }
            
            /// <summary>
            /// Null checks compare the cell with DBNull without casting it. They therefore never
            /// hit the InvalidCastException path and are the guard to call before any typed getter.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsコードNull() {
                return this.IsNull(this.table要因コード.コードColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetコードNull() {
                // Storing Convert.DBNull goes through the same indexer as the typed setters, so
                // column events fire here too. A column that does not allow nulls rejects this
                // write with NoNullAllowedException.
                this[this.table要因コード.コードColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is項目Null() {
                return this.IsNull(this.table要因コード.項目Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set項目Null() {
                this[this.table要因コード.項目Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Each numbered column from _01 to _30 has an Is/Set pair that behaves like the コード
            /// pair above. Only the bound column differs.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_01Null() {
                return this.IsNull(this.table要因コード._01Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_01Null() {
                this[this.table要因コード._01Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_02Null() {
                return this.IsNull(this.table要因コード._02Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_02Null() {
                this[this.table要因コード._02Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_03Null() {
                return this.IsNull(this.table要因コード._03Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_03Null() {
                this[this.table要因コード._03Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_04Null() {
                return this.IsNull(this.table要因コード._04Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_04Null() {
                this[this.table要因コード._04Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_05Null() {
                return this.IsNull(this.table要因コード._05Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_05Null() {
                this[this.table要因コード._05Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_06Null() {
                return this.IsNull(this.table要因コード._06Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_06Null() {
                this[this.table要因コード._06Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_07Null() {
                return this.IsNull(this.table要因コード._07Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_07Null() {
                this[this.table要因コード._07Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_08Null() {
                return this.IsNull(this.table要因コード._08Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_08Null() {
                this[this.table要因コード._08Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_09Null() {
                return this.IsNull(this.table要因コード._09Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_09Null() {
                this[this.table要因コード._09Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_10Null() {
                return this.IsNull(this.table要因コード._10Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_10Null() {
                this[this.table要因コード._10Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_11Null() {
                return this.IsNull(this.table要因コード._11Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_11Null() {
                this[this.table要因コード._11Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_12Null() {
                return this.IsNull(this.table要因コード._12Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_12Null() {
                this[this.table要因コード._12Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_13Null() {
                return this.IsNull(this.table要因コード._13Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_13Null() {
                this[this.table要因コード._13Column] = global::System.Convert.DBNull;
            }

            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_14Null() {
                return this.IsNull(this.table要因コード._14Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_14Null() {
                this[this.table要因コード._14Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_15Null() {
                return this.IsNull(this.table要因コード._15Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_15Null() {
                this[this.table要因コード._15Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_16Null() {
                return this.IsNull(this.table要因コード._16Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_16Null() {
                this[this.table要因コード._16Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_17Null() {
                return this.IsNull(this.table要因コード._17Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_17Null() {
                this[this.table要因コード._17Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_18Null() {
                return this.IsNull(this.table要因コード._18Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_18Null() {
                this[this.table要因コード._18Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_19Null() {
                return this.IsNull(this.table要因コード._19Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_19Null() {
                this[this.table要因コード._19Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_20Null() {
                return this.IsNull(this.table要因コード._20Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_20Null() {
                this[this.table要因コード._20Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_21Null() {
                return this.IsNull(this.table要因コード._21Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_21Null() {
                this[this.table要因コード._21Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_22Null() {
                return this.IsNull(this.table要因コード._22Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_22Null() {
                this[this.table要因コード._22Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_23Null() {
                return this.IsNull(this.table要因コード._23Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_23Null() {
                this[this.table要因コード._23Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_24Null() {
                return this.IsNull(this.table要因コード._24Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_24Null() {
                this[this.table要因コード._24Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_25Null() {
                return this.IsNull(this.table要因コード._25Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_25Null() {
                this[this.table要因コード._25Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_26Null() {
                return this.IsNull(this.table要因コード._26Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_26Null() {
                this[this.table要因コード._26Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_27Null() {
                return this.IsNull(this.table要因コード._27Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_27Null() {
                this[this.table要因コード._27Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_28Null() {
                return this.IsNull(this.table要因コード._28Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_28Null() {
                this[this.table要因コード._28Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_29Null() {
                return this.IsNull(this.table要因コード._29Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_29Null() {
                this[this.table要因コード._29Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_30Null() {
                return this.IsNull(this.table要因コード._30Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_30Null() {
                this[this.table要因コード._30Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class 要因数値Row : global::System.Data.DataRow {
            
            /// <summary>
            /// Set once in the constructor, so every accessor reaches its DataColumn objects
            /// without recasting this.Table on each call.
            /// </summary>
            private 要因数値DataTable table要因数値;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string コード {
                get {
                    try {
                        // The string cast also fails on a DBNull cell, so an empty コード raises
                        // StrongTypingException rather than returning null. Check IsコードNull first.
                        return ((string)(this[this.table要因数値.コードColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'コード\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値.コードColumn] = value;
                }
            }

            /// <summary>
            /// 範囲1 and 範囲2 are read and written like the numbered double columns. An empty cell
            /// throws on read, and Is範囲1Null or Is範囲2Null guards against that.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 範囲1 {
                get {
                    try {
                        return ((double)(this[this.table要因数値.範囲1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'範囲1\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値.範囲1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 範囲2 {
                get {
                    try {
                        return ((double)(this[this.table要因数値.範囲2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'範囲2\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値.範囲2Column] = value;
                }
            }
            
            /// <summary>
            /// _01 to _30 carry the same names as the numbered columns of 要因コードRow but are bound to
            /// this table's columns through table要因数値.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _01 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._01Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'01\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._01Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _02 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._02Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'02\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._02Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _03 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._03Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'03\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._03Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _04 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._04Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'04\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._04Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _05 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._05Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'05\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._05Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _06 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._06Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'06\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._06Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _07 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._07Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'07\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._07Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _08 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._08Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'08\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._08Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _09 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._09Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'09\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._09Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _10 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._10Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'10\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._10Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _11 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._11Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'11\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._11Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _12 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._12Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'12\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._12Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _13 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._13Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'13\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._13Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _14 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._14Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'14\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._14Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _15 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._15Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'15\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._15Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _16 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._16Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'16\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._16Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _17 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._17Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'17\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._17Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _18 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._18Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'18\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._18Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _19 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._19Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'19\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._19Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _20 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._20Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'20\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._20Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _21 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._21Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'21\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._21Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _22 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._22Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'22\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._22Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _23 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._23Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'23\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._23Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _24 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._24Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'24\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._24Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _25 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._25Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'25\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._25Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _26 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._26Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'26\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._26Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _27 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._27Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'27\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._27Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _28 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._28Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'28\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._28Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _29 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._29Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'29\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._29Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _30 {
                get {
                    try {
                        return ((double)(this[this.table要因数値._30Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因数値\' にある列 \'30\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因数値._30Column] = value;
                }
            }
            
            /// <summary>
            /// Rows are built by their owning table through DataRowBuilder rather than by callers,
            /// which is why this constructor is internal.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal 要因数値Row(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // This cast requires the builder's table to be a 要因数値DataTable. A row built for
                // any other table fails here with InvalidCastException before any accessor can be
                // used.
                this.table要因数値 = ((要因数値DataTable)(this.Table));
            }
            
            /// <summary>
            /// Same null-check pattern as in 要因コードRow, bound to this table's コード column.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsコードNull() {
                return this.IsNull(this.table要因数値.コードColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetコードNull() {
                // A column that does not allow nulls rejects this write with
                // NoNullAllowedException. Once the write succeeds, the typed コード getter throws
                // until a value is stored again.
                this[this.table要因数値.コードColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is範囲1Null() {
                return this.IsNull(this.table要因数値.範囲1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set範囲1Null() {
                this[this.table要因数値.範囲1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is範囲2Null() {
                return this.IsNull(this.table要因数値.範囲2Column);
            }
        }
    }
}

#pragma warning restore 1591
