/*
 * Base type for the editable attribute records. It holds a city code, a link code and a dialog
 * result, and offers the record and form operations as virtual members. Their defaults do nothing
 * or return a neutral value such as true, OK, an empty string or false. Callers can drive any
 * record through this type, while a subclass overrides only what it supports.
 */
using System;
using System.Windows.Forms;

using ActiveMap.Map.MapObject;

namespace Rsn
{
    /// <summary>
    /// CCommonData の概要の説明です。
    /// </summary>
    public class CCommonData
    {
        protected int m_CityCode;
        /// <summary>
        /// Nothing in this class assigns it, so drRsn reports the default DialogResult.None unless
        /// a subclass sets it.
        /// </summary>
        protected DialogResult m_drRsn;
        protected string m_LinkCode = "";

        #region イベント
        /// <summary>
        /// Raised through OnAttrFormClosed when an edit form closes; the sender is that form.
        /// </summary>
        public event EventHandler AttrFormClosed;

        /// <summary>
        /// Passes the form as sender and null as the event data, ignoring e, so handlers must not
        /// rely on the arguments; with no subscribers nothing happens.
        /// </summary>
        protected virtual void OnAttrFormClosed(Form EditForm, EventArgs e)
        {
            if (null != AttrFormClosed)
            {
                AttrFormClosed(EditForm, null);
            }
        }
        #endregion

        public CCommonData() { }

        #region プロパティ
        /// <summary>
        /// データの属性を取得します
        /// </summary>
        public virtual DataKind Type
        {
            get
            {
                return DataKind.None;
            }
        }
        public string LinkCode
        {
            get
            {
                return m_LinkCode;
            }
            set
            {
                m_LinkCode = value;
            }
        }

        public int CityCode
        {
            get
            {
                return m_CityCode;
            }
            set
            {
                m_CityCode = value;
            }
        }

        /// <summary>
        /// The base setter discards the value and the getter returns ""; Visible below behaves the
        /// same way with false.
        /// </summary>
        public virtual string Num
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        /// <summary>
        /// DialogResultプロパティはFromのプロパティを上書きしていない
        /// </summary>
        public virtual System.Windows.Forms.DialogResult drRsn
        {
            get
            {
                return m_drRsn;
            }
        }

        public virtual bool IsFlag
        {
            get
            {
                return false;
            }
        }

        public virtual bool Visible
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        #endregion
        #region メソッド
        public virtual void ResultData(CAMObject am)
        {
        }
        public virtual void GetDataEnd()
        {
        }
        public virtual bool Insert()
        {
            return true;
        }

        public virtual bool Update()
        {
            return true;
        }

        public virtual void Delete()
        {
        }

        public virtual System.Windows.Forms.DialogResult AddData()
        {
            return DialogResult.OK;
        }

        public virtual void GetData()
        {
        }

        public virtual void Clear()
        {
        }

        public virtual void SetMode(FormMode mode)
        {
        }
        #endregion

        /// <summary>
        /// The literal 0 converts to FigureType's zero value, which serves as the base default
        /// figure type.
        /// </summary>
        public virtual FigureType GetFigureType()
        {
            return 0;
        }

        public virtual void UpdateByRij(int CityCode, CAMObjects ams, CJkoData JkoData)
        {
        }

        public virtual void SetRijNull(int CityCode, string RijNum)
        {
        }

        public virtual void SetDef()
        {
        }

        public virtual void CloseForm()
        {

        }
    }

}
