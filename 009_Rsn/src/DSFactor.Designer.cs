namespace Rsn {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class DSFactor : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class M_要因Row : global::System.Data.DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 要因条件項目 {
                get {
                    try {
                        return ((string)(this[this.tableM_要因.要因条件項目Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因\' にある列 \'要因条件項目\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因.要因条件項目Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 要因条件項目CODE {
                get {
                    try {
                        return ((string)(this[this.tableM_要因.要因条件項目CODEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因\' にある列 \'要因条件項目CODE\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因.要因条件項目CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 価格形成要因CODE {
                get {
                    try {
                        return ((string)(this[this.tableM_要因.価格形成要因CODEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因\' にある列 \'価格形成要因CODE\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因.価格形成要因CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 価格形成要因値 {
                get {
                    try {
                        return ((string)(this[this.tableM_要因.価格形成要因値Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因\' にある列 \'価格形成要因値\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因.価格形成要因値Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 格差率 {
                get {
                    try {
                        return ((double)(this[this.tableM_要因.格差率Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因\' にある列 \'格差率\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因.格差率Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 状況類似番号 {
                get {
                    try {
                        return ((string)(this[this.tableM_要因.状況類似番号Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因\' にある列 \'状況類似番号\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因.状況類似番号Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsELNull() {
                return this.IsNull(this.tableM_要因.ELColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetELNull() {
                this[this.tableM_要因.ELColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is要因項目CODENull() {
                return this.IsNull(this.tableM_要因.要因項目CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set要因項目CODENull() {
                this[this.tableM_要因.要因項目CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is要因項目TableNoNull() {
                return this.IsNull(this.tableM_要因.要因項目TableNoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set要因項目TableNoNull() {
                this[this.tableM_要因.要因項目TableNoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is要因条件名称Null() {
                return this.IsNull(this.tableM_要因.要因条件名称Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set要因条件名称Null() {
                this[this.tableM_要因.要因条件名称Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is要因条件項目Null() {
                return this.IsNull(this.tableM_要因.要因条件項目Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set要因条件項目Null() {
                this[this.tableM_要因.要因条件項目Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is要因条件項目CODENull() {
                return this.IsNull(this.tableM_要因.要因条件項目CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set要因条件項目CODENull() {
                this[this.tableM_要因.要因条件項目CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is価格形成要因CODENull() {
                return this.IsNull(this.tableM_要因.価格形成要因CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set価格形成要因CODENull() {
                this[this.tableM_要因.価格形成要因CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is価格形成要因値Null() {
                return this.IsNull(this.tableM_要因.価格形成要因値Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set価格形成要因値Null() {
                this[this.tableM_要因.価格形成要因値Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is格差率Null() {
                return this.IsNull(this.tableM_要因.格差率Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set格差率Null() {
                this[this.tableM_要因.格差率Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is状況類似番号Null() {
                return this.IsNull(this.tableM_要因.状況類似番号Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set状況類似番号Null() {
                this[this.tableM_要因.状況類似番号Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_要因コードRow : global::System.Data.DataRow {
            
            private M_要因コードDataTable tableM_要因コード;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal M_要因コードRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableM_要因コード = ((M_要因コードDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CodeNo {
                get {
                    try {
                        return ((string)(this[this.tableM_要因コード.CodeNoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因コード\' にある列 \'CodeNo\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因コード.CodeNoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 名称 {
                get {
                    try {
                        return ((string)(this[this.tableM_要因コード.名称Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因コード\' にある列 \'名称\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因コード.名称Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 条件CODE {
                get {
                    try {
                        return ((string)(this[this.tableM_要因コード.条件CODEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因コード\' にある列 \'条件CODE\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因コード.条件CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 条件項目 {
                get {
                    try {
                        return ((string)(this[this.tableM_要因コード.条件項目Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因コード\' にある列 \'条件項目\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因コード.条件項目Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodeNoNull() {
                return this.IsNull(this.tableM_要因コード.CodeNoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodeNoNull() {
                this[this.tableM_要因コード.CodeNoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is名称Null() {
                return this.IsNull(this.tableM_要因コード.名称Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set名称Null() {
                this[this.tableM_要因コード.名称Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is条件CODENull() {
                return this.IsNull(this.tableM_要因コード.条件CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set条件CODENull() {
                this[this.tableM_要因コード.条件CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is条件項目Null() {
                return this.IsNull(this.tableM_要因コード.条件項目Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set条件項目Null() {
                this[this.tableM_要因コード.条件項目Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_要因計算Row : global::System.Data.DataRow {
            
            private M_要因計算DataTable tableM_要因計算;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal M_要因計算Row(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableM_要因計算 = ((M_要因計算DataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CodeNo {
                get {
                    try {
                        return ((string)(this[this.tableM_要因計算.CodeNoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因計算\' にある列 \'CodeNo\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因計算.CodeNoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 名称 {
                get {
                    try {
                        return ((string)(this[this.tableM_要因計算.名称Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因計算\' にある列 \'名称\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因計算.名称Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 条件CODE {
                get {
                    try {
                        return ((string)(this[this.tableM_要因計算.条件CODEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因計算\' にある列 \'条件CODE\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因計算.条件CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 条件項目 {
                get {
                    try {
                        return ((string)(this[this.tableM_要因計算.条件項目Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因計算\' にある列 \'条件項目\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因計算.条件項目Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodeNoNull() {
                return this.IsNull(this.tableM_要因計算.CodeNoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodeNoNull() {
                this[this.tableM_要因計算.CodeNoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is名称Null() {
                return this.IsNull(this.tableM_要因計算.名称Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set名称Null() {
                this[this.tableM_要因計算.名称Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is条件CODENull() {
                return this.IsNull(this.tableM_要因計算.条件CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set条件CODENull() {
                this[this.tableM_要因計算.条件CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is条件項目Null() {
                return this.IsNull(this.tableM_要因計算.条件項目Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set条件項目Null() {
                this[this.tableM_要因計算.条件項目Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_要因数値Row : global::System.Data.DataRow {
            
            private M_要因数値DataTable tableM_要因数値;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal M_要因数値Row(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableM_要因数値 = ((M_要因数値DataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CodeNo {
                get {
                    try {
                        return ((string)(this[this.tableM_要因数値.CodeNoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因数値\' にある列 \'CodeNo\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因数値.CodeNoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 名称 {
                get {
                    try {
                        return ((string)(this[this.tableM_要因数値.名称Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因数値\' にある列 \'名称\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因数値.名称Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 条件CODE {
                get {
                    try {
                        return ((string)(this[this.tableM_要因数値.条件CODEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因数値\' にある列 \'条件CODE\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因数値.条件CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 条件項目 {
                get {
                    try {
                        return ((string)(this[this.tableM_要因数値.条件項目Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_要因数値\' にある列 \'条件項目\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_要因数値.条件項目Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodeNoNull() {
                return this.IsNull(this.tableM_要因数値.CodeNoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodeNoNull() {
                this[this.tableM_要因数値.CodeNoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is名称Null() {
                return this.IsNull(this.tableM_要因数値.名称Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set名称Null() {
                this[this.tableM_要因数値.名称Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is条件CODENull() {
                return this.IsNull(this.tableM_要因数値.条件CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set条件CODENull() {
                this[this.tableM_要因数値.条件CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is条件項目Null() {
                return this.IsNull(this.tableM_要因数値.条件項目Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set条件項目Null() {
                this[this.tableM_要因数値.条件項目Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_直接格差率Row : global::System.Data.DataRow {
            
            private M_直接格差率DataTable tableM_直接格差率;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal M_直接格差率Row(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableM_直接格差率 = ((M_直接格差率DataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CodeNo {
                get {
                    try {
                        return ((string)(this[this.tableM_直接格差率.CodeNoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_直接格差率\' にある列 \'CodeNo\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_直接格差率.CodeNoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 名称 {
                get {
                    try {
                        return ((string)(this[this.tableM_直接格差率.名称Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_直接格差率\' にある列 \'名称\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_直接格差率.名称Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 条件CODE {
                get {
                    try {
                        return ((string)(this[this.tableM_直接格差率.条件CODEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_直接格差率\' にある列 \'条件CODE\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_直接格差率.条件CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 条件項目 {
                get {
                    try {
                        return ((string)(this[this.tableM_直接格差率.条件項目Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'M_直接格差率\' にある列 \'条件項目\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.tableM_直接格差率.条件項目Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodeNoNull() {
                return this.IsNull(this.tableM_直接格差率.CodeNoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodeNoNull() {
                this[this.tableM_直接格差率.CodeNoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is名称Null() {
                return this.IsNull(this.tableM_直接格差率.名称Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set名称Null() {
                this[this.tableM_直接格差率.名称Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is条件CODENull() {
                return this.IsNull(this.tableM_直接格差率.条件CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set条件CODENull() {
                this[this.tableM_直接格差率.条件CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is条件項目Null() {
                return this.IsNull(this.tableM_直接格差率.条件項目Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set条件項目Null() {
                this[this.tableM_直接格差率.条件項目Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class 直接格差率Row : global::System.Data.DataRow {
            
            private 直接格差率DataTable table直接格差率;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal 直接格差率Row(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.table直接格差率 = ((直接格差率DataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string コード {
                get {
                    try {
                        return ((string)(this[this.table直接格差率.コードColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'直接格差率\' にある列 \'コード\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table直接格差率.コードColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 項目 {
                get {
                    try {
                        return ((string)(this[this.table直接格差率.項目Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'直接格差率\' にある列 \'項目\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table直接格差率.項目Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 直接格差率 {
                get {
                    try {
                        return ((double)(this[this.table直接格差率.直接格差率Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'直接格差率\' にある列 \'直接格差率\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table直接格差率.直接格差率Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsコードNull() {
                return this.IsNull(this.table直接格差率.コードColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetコードNull() {
                this[this.table直接格差率.コードColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is項目Null() {
                return this.IsNull(this.table直接格差率.項目Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set項目Null() {
                this[this.table直接格差率.項目Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is直接格差率Null() {
                return this.IsNull(this.table直接格差率.直接格差率Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set直接格差率Null() {
                this[this.table直接格差率.直接格差率Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class 要因コードRow : global::System.Data.DataRow {
            
            private 要因コードDataTable table要因コード;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal 要因コードRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.table要因コード = ((要因コードDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string コード {
                get {
                    try {
                        return ((string)(this[this.table要因コード.コードColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'コード\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード.コードColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string 項目 {
                get {
                    try {
                        return ((string)(this[this.table要因コード.項目Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'項目\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード.項目Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _01 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._01Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'01\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._01Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _02 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._02Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'02\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._02Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _03 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._03Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'03\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._03Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _04 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._04Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'04\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._04Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _05 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._05Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'05\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._05Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _06 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._06Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'06\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._06Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _07 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._07Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'07\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._07Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _08 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._08Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'08\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._08Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _09 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._09Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'09\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._09Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _10 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._10Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'10\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._10Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _11 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._11Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'11\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._11Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _12 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._12Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'12\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._12Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _13 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._13Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'13\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._13Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double _14 {
                get {
                    try {
                        return ((double)(this[this.table要因コード._14Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因コード\' にある列 \'14\' の値は DBNull です。", e);
                    }
                }
                set {
                    this[this.table要因コード._14Column] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
