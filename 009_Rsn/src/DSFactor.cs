/*
 * Holds the typed row classes, row-change argument classes and handler delegates nested in the
 * DSFactor DataSet. Each typed row reads and writes its cells through DataRow's indexer, using
 * column objects taken from its owning table, so a row must belong to the matching table type. The
 * double getters turn a DBNull cell into a StrongTypingException. The paired Is…Null and Set…Null
 * methods test for DBNull and store it, so callers can check a cell before reading it. Each
 * event-argument class pairs one typed row with the DataRowAction that affected it, and each
 * delegate is the handler signature that receives such an argument together with the sender.
 */
namespace Rsn {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class DSFactor : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class 要因計算Row : global::System.Data.DataRow {
            /// <summary>
            /// Typed reference to the owning table, cached once in the constructor. Every accessor
            /// below reads its column objects from this field rather than looking columns up by
            /// name, so the lookups cost nothing beyond a field read.
            /// </summary>
            private 要因計算DataTable table要因計算;

            /// <summary>
            /// The only constructor is internal and takes a DataRowBuilder, which DataTable
            /// supplies when it creates a row. Code outside the assembly therefore gets instances
            /// of this row from the table and cannot construct one directly.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal 要因計算Row(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The cast requires the row's table to be a 要因計算DataTable. On any other table it
                // throws InvalidCastException here, before any accessor can run, so every later
                // use of table要因計算 can rely on the field being set.
                this.table要因計算 = ((要因計算DataTable)(this.Table));
            }

            /// <summary>
            /// Reads and writes the 近接性下限 cell as a double. The getter has no null path: when the
            /// cell holds DBNull it throws, so call Is近接性下限Null first wherever the value may be
            /// missing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 近接性下限 {
                get {
                    try {
                        // The indexer returns object, and unboxing DBNull.Value to double fails
                        // with InvalidCastException; that failure is what the catch below handles.
                        // For example, a cell holding 0.5 returns 0.5, while a cell left as DBNull
                        // goes to the catch.
                        return ((double)(this[this.table要因計算.近接性下限Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // Rethrows as StrongTypingException with the cast failure kept as the
                        // inner exception. The message names the table and the column and says the
                        // value is DBNull, which lets a caller see which of the four columns was
                        // empty.
                        throw new global::System.Data.StrongTypingException("テーブル \'要因計算\' にある列 \'近接性下限\' の値は DBNull です。", e);
                    }
                }
                set {
                    // Assigning through the indexer boxes the double and takes DataRow's normal
                    // change path, so column-change handling and the column's own settings apply
                    // to the new value exactly as for an untyped write.
                    this[this.table要因計算.近接性下限Column] = value;
                }
            }

            /// <summary>
            /// Same pattern as 近接性下限, applied to the 近接性上限 column: a double getter that turns a
            /// DBNull cell into StrongTypingException, and a setter that writes through the row
            /// indexer.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 近接性上限 {
                get {
                    try {
                        return ((double)(this[this.table要因計算.近接性上限Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // Same message format as the other getters with only the column name
                        // changed. Because the catch filters on InvalidCastException, other
                        // exceptions raised by the indexer pass through unchanged.
                        throw new global::System.Data.StrongTypingException("テーブル \'要因計算\' にある列 \'近接性上限\' の値は DBNull です。", e);
                    }
                }
                set {
                    // Writing a value here makes Is近接性上限Null return false until Set近接性上限Null
                    // stores DBNull again.
                    this[this.table要因計算.近接性上限Column] = value;
                }
            }

            /// <summary>
            /// Typed access to 格差指数1. The getter never falls back to a default such as 0, so code
            /// that may meet an empty cell should test Is格差指数1Null before reading.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 格差指数1 {
                get {
                    try {
                        return ((double)(this[this.table要因計算.格差指数1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // Raised only when the stored 格差指数1 value cannot be unboxed as a double,
                        // the DBNull case described by the message.
                        throw new global::System.Data.StrongTypingException("テーブル \'要因計算\' にある列 \'格差指数1\' の値は DBNull です。", e);
                    }
                }
                set {
                    // Goes through the same indexer as Set格差指数1Null, so a typed write and a null
                    // write take the same route into the row.
                    this[this.table要因計算.格差指数1Column] = value;
                }
            }

            /// <summary>
            /// Typed access to 格差指数2 under the same DBNull rule: reading an empty cell throws
            /// rather than yielding 0.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double 格差指数2 {
                get {
                    try {
                        return ((double)(this[this.table要因計算.格差指数2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("テーブル \'要因計算\' にある列 \'格差指数2\' の値は DBNull です。", e);
                    }
                }
                set {
                    // After this write Is格差指数2Null returns false, and the getter returns the
                    // stored double until the cell is set back to DBNull.
                    this[this.table要因計算.格差指数2Column] = value;
                }
            }

            /// <summary>
            /// Check to pair with the 近接性下限 getter. DataRow.IsNull reports whether the cell
            /// currently holds DBNull, so reading only after a false result keeps the
            /// StrongTypingException out of normal flow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is近接性下限Null() {
                return this.IsNull(this.table要因計算.近接性下限Column);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set近接性下限Null() {
                // Convert.DBNull is the same DBNull.Value the getter rejects. After this call
                // Is近接性下限Null returns true and reading 近接性下限 throws.
                this[this.table要因計算.近接性下限Column] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// A true result here means the 近接性上限 getter would throw StrongTypingException on this
            /// row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is近接性上限Null() {
                return this.IsNull(this.table要因計算.近接性上限Column);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set近接性上限Null() {
                // Clears 近接性上限 by storing DBNull through the indexer, the same route the setter
                // uses, so the same change handling runs for a clear as for a write.
                this[this.table要因計算.近接性上限Column] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Tests 格差指数1 for DBNull. For example, on a row whose 格差指数1 was just cleared with
            /// Set格差指数1Null, this returns true and the getter would throw.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is格差指数1Null() {
                return this.IsNull(this.table要因計算.格差指数1Column);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set格差指数1Null() {
                // Stores DBNull in 格差指数1. A later read of the property throws until a double is
                // assigned again.
                this[this.table要因計算.格差指数1Column] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is格差指数2Null() {
                // Reports DBNull in 格差指数2, which is the one state in which that getter fails.
                return this.IsNull(this.table要因計算.格差指数2Column);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set格差指数2Null() {
                // Puts 格差指数2 back to DBNull, so Is格差指数2Null then returns true.
                this[this.table要因計算.格差指数2Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class 要因数値Row : global::System.Data.DataRow {

            /// <summary>
            /// This part of the partial 要因数値Row holds only null helpers. Each reaches its column
            /// through table要因数値, so every method here reads or writes a cell of the row it is
            /// called on and nothing else.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set範囲2Null() {
                // Stores DBNull in the 範囲2 cell through the row indexer, the same way every
                // Set…Null method in this file clears its column.
                this[this.table要因数値.範囲2Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// The numbered columns _01 through _30 each get an Is…Null and Set…Null pair built
            /// alike. IsNull reads whether the cell holds DBNull, and the setter stores
            /// Convert.DBNull through the indexer.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_01Null() {
                return this.IsNull(this.table要因数値._01Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_01Null() {
                // After this call Is_01Null returns true. Storing any non-null value in _01
                // through the row turns it back to false.
                this[this.table要因数値._01Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_02Null() {
                // Checks only the _02 cell; a null in _01 or _03 does not affect the result.
                return this.IsNull(this.table要因数値._02Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_02Null() {
                this[this.table要因数値._02Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_03Null() {
                return this.IsNull(this.table要因数値._03Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_03Null() {
                // Clearing _03 leaves every other numbered column unchanged, because each pair
                // touches exactly one column object.
                this[this.table要因数値._03Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_04Null() {
                return this.IsNull(this.table要因数値._04Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_04Null() {
                this[this.table要因数値._04Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_05Null() {
                return this.IsNull(this.table要因数値._05Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_05Null() {
                this[this.table要因数値._05Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_06Null() {
                return this.IsNull(this.table要因数値._06Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_06Null() {
                this[this.table要因数値._06Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_07Null() {
                return this.IsNull(this.table要因数値._07Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_07Null() {
                this[this.table要因数値._07Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_08Null() {
                return this.IsNull(this.table要因数値._08Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_08Null() {
                this[this.table要因数値._08Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_09Null() {
                return this.IsNull(this.table要因数値._09Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_09Null() {
                this[this.table要因数値._09Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// _10 follows the same rule as the other numbered columns: a true result means the
            /// cell holds DBNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_10Null() {
                return this.IsNull(this.table要因数値._10Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_10Null() {
                this[this.table要因数値._10Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_11Null() {
                return this.IsNull(this.table要因数値._11Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_11Null() {
                this[this.table要因数値._11Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_12Null() {
                return this.IsNull(this.table要因数値._12Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_12Null() {
                this[this.table要因数値._12Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_13Null() {
                return this.IsNull(this.table要因数値._13Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_13Null() {
                this[this.table要因数値._13Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_14Null() {
                return this.IsNull(this.table要因数値._14Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_14Null() {
                this[this.table要因数値._14Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_15Null() {
                return this.IsNull(this.table要因数値._15Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_15Null() {
                this[this.table要因数値._15Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_16Null() {
                // _16 is tested through its own column object on table要因数値, just as _01 is.
                return this.IsNull(this.table要因数値._16Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_16Null() {
                this[this.table要因数値._16Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_17Null() {
                return this.IsNull(this.table要因数値._17Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_17Null() {
                this[this.table要因数値._17Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_18Null() {
                return this.IsNull(this.table要因数値._18Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_18Null() {
                this[this.table要因数値._18Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_19Null() {
                return this.IsNull(this.table要因数値._19Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_19Null() {
                this[this.table要因数値._19Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_20Null() {
                return this.IsNull(this.table要因数値._20Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_20Null() {
                this[this.table要因数値._20Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_21Null() {
                // Same DBNull test for _21; the numbered pairs differ only in which column object
                // they pass.
                return this.IsNull(this.table要因数値._21Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_21Null() {
                this[this.table要因数値._21Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_22Null() {
                return this.IsNull(this.table要因数値._22Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_22Null() {
                this[this.table要因数値._22Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_23Null() {
                return this.IsNull(this.table要因数値._23Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_23Null() {
                this[this.table要因数値._23Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_24Null() {
                return this.IsNull(this.table要因数値._24Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_24Null() {
                this[this.table要因数値._24Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_25Null() {
                // Reports DBNull in _25 for this row only.
                return this.IsNull(this.table要因数値._25Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_25Null() {
                this[this.table要因数値._25Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_26Null() {
                return this.IsNull(this.table要因数値._26Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_26Null() {
                this[this.table要因数値._26Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_27Null() {
                return this.IsNull(this.table要因数値._27Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_27Null() {
                this[this.table要因数値._27Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_28Null() {
                return this.IsNull(this.table要因数値._28Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_28Null() {
                this[this.table要因数値._28Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_29Null() {
                return this.IsNull(this.table要因数値._29Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_29Null() {
                this[this.table要因数値._29Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_30Null() {
                // Last numbered check: the series ends at _30, so the thirty columns _01 to _30
                // each have exactly one test.
                return this.IsNull(this.table要因数値._30Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_30Null() {
                // Stores DBNull in _30, the last of the numbered columns handled here.
                this[this.table要因数値._30Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M_要因RowChangeEvent : global::System.EventArgs {
            /// <summary>
            /// The row and the action are set once in the constructor and exposed only through
            /// getters, so a handler sees the row and action captured when the argument was built.
            /// </summary>
            private M_要因Row eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            /// <summary>
            /// The constructor does no null check, so Row returns whatever row the caller passed,
            /// null included.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_要因RowChangeEvent(M_要因Row row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            /// <summary>
            /// Returns the typed M_要因Row the event concerns, so handlers need no cast from DataRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_要因Row Row {
                get {
                    return this.eventRow;
                }
            }
            
            /// <summary>
            /// DataRowAction is a flags enum, so a value can carry more than one bit. Handlers
            /// should test for the bit they care about rather than compare for equality.
            /// </summary>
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
        public class M_要因計算RowChangeEvent : global::System.EventArgs {
            /// <summary>
            /// Same row-plus-action pair as the other argument classes, typed to M_要因計算Row.
            /// </summary>
            private M_要因計算Row eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_要因計算RowChangeEvent(M_要因計算Row row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                // Stored as passed, with no validation, like every other argument class here.
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_要因計算Row Row {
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
        public class 要因計算RowChangeEvent : global::System.EventArgs {
            /// <summary>
            /// Carries a 要因計算Row together with the DataRowAction applied to it. Its Row property
            /// gives handlers the typed accessors defined above.
            /// </summary>
            private 要因計算Row eventRow;
            private global::System.Data.DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因計算RowChangeEvent(要因計算Row row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            /// <summary>
            /// Typed row of the event. Reading its double properties can still throw if a cell
            /// holds DBNull, so handlers should use the Is…Null checks first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因計算Row Row {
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
        public class M_要因数値RowChangeEvent : global::System.EventArgs {
            /// <summary>
            /// Argument for M_要因数値Row changes, following the same immutable row-and-action pattern.
            /// </summary>
            private M_要因数値Row eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_要因数値RowChangeEvent(M_要因数値Row row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_要因数値Row Row {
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
        public class 要因数値RowChangeEvent : global::System.EventArgs {
            /// <summary>
            /// Argument for 要因数値Row changes. Handlers reach the Is…Null and Set…Null helpers above
            /// through Row.
            /// </summary>
            private 要因数値Row eventRow;
            private global::System.Data.DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因数値RowChangeEvent(要因数値Row row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            /// <summary>
            /// Returns the row passed to the constructor unchanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因数値Row Row {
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
        public class M_直接格差率RowChangeEvent : global::System.EventArgs {
            /// <summary>
            /// Pairs an M_直接格差率Row with the action applied to it.
            /// </summary>
            private M_直接格差率Row eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_直接格差率RowChangeEvent(M_直接格差率Row row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_直接格差率Row Row {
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
        public class 直接格差率RowChangeEvent : global::System.EventArgs {
            /// <summary>
            /// Pairs a 直接格差率Row with the action applied to it, with read-only access to both.
            /// </summary>
            private 直接格差率Row eventRow;
            private global::System.Data.DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 直接格差率RowChangeEvent(直接格差率Row row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 直接格差率Row Row {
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
        public class M_要因コードRowChangeEvent : global::System.EventArgs {
            /// <summary>
            /// Argument for M_要因コードRow changes, built the same way as the other argument classes.
            /// </summary>
            private M_要因コードRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_要因コードRowChangeEvent(M_要因コードRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M_要因コードRow Row {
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
        public class 要因コードRowChangeEvent : global::System.EventArgs {
            /// <summary>
            /// Argument for 要因コードRow changes. Both fields are private and have no setters.
            /// </summary>
            private 要因コードRow eventRow;
            private global::System.Data.DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因コードRowChangeEvent(要因コードRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public 要因コードRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            /// <summary>
            /// Action reports what happened to the row, for example an addition, a change or a
            /// deletion, as a DataRowAction value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        /// Handler signature for M_直接格差率 row changes. It receives the sender and an
        /// M_直接格差率RowChangeEvent holding the row and the action.
        /// </summary>
        public delegate void M_直接格差率RowChangeEventHandler(object sender, M_直接格差率RowChangeEvent e);
        
        /// <summary>
        /// Handler for M_要因 row changes. A method with this signature gets M_要因RowChangeEvent,
        /// whose Row is already typed.
        /// </summary>
        public delegate void M_要因RowChangeEventHandler(object sender, M_要因RowChangeEvent e);
        
        /// <summary>
        /// Handler for M_要因コード row changes, taking M_要因コードRowChangeEvent.
        /// </summary>
        public delegate void M_要因コードRowChangeEventHandler(object sender, M_要因コードRowChangeEvent e);
        
        /// <summary>
        /// Handler for M_要因数値 row changes, taking M_要因数値RowChangeEvent.
        /// </summary>
        public delegate void M_要因数値RowChangeEventHandler(object sender, M_要因数値RowChangeEvent e);
        
        /// <summary>
        /// Handler for M_要因計算 row changes, taking M_要因計算RowChangeEvent.
        /// </summary>
        public delegate void M_要因計算RowChangeEventHandler(object sender, M_要因計算RowChangeEvent e);
        
        /// <summary>
        /// Handler for 直接格差率 row changes, taking 直接格差率RowChangeEvent.
        /// </summary>
        public delegate void 直接格差率RowChangeEventHandler(object sender, 直接格差率RowChangeEvent e);
        
        /// <summary>
        /// Handler for 要因コード row changes, taking 要因コードRowChangeEvent.
        /// </summary>
        public delegate void 要因コードRowChangeEventHandler(object sender, 要因コードRowChangeEvent e);
        
        /// <summary>
        /// Handler for 要因数値 row changes. Its argument exposes a 要因数値Row with the _01 to _30 null
        /// helpers.
        /// </summary>
        public delegate void 要因数値RowChangeEventHandler(object sender, 要因数値RowChangeEvent e);
        
        /// <summary>
        /// Handler for 要因計算 row changes. Its argument exposes a 要因計算Row, whose four double
        /// properties throw on DBNull, so handlers should check Is…Null before reading them.
        /// </summary>
        public delegate void 要因計算RowChangeEventHandler(object sender, 要因計算RowChangeEvent e);
    }
}

#pragma warning restore 1591
