/*
 * Base class for the editable data kinds of the Rsn module. Every member is virtual with a neutral
 * default: methods do nothing, Insert and Update return true, AddData returns OK, and Type and
 * GetFigureType return None, so a derived class overrides only what its kind needs. The shared
 * state is the city code, link code and dialog result, and a derived class reports the end of
 * attribute editing through the AttrFormClosed event.
 */
using System;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn
{
    public class CCommonData
    {
        protected int m_CityCode;
        /// <summary>
        /// Not assigned in this class, so drRsn returns DialogResult.None unless a derived class
        /// sets it.
        /// </summary>
        protected DialogResult m_drRsn;

        // イベント・デリゲートの宣言
        public event EventHandler AttrFormClosed;

        protected string m_LinkCode = "";

        public CCommonData()
        {
        }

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
        /// The base getter always returns an empty string and the setter discards the value, so Num
        /// only holds data in a derived class that overrides both.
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
        public virtual DialogResult drRsn {get{return m_drRsn;}}
        public virtual bool IsFlag {get{return false;}}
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
        public virtual DialogResult AddData()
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

        public virtual FigureType GetFigureType()
        {
            return FigureType.None;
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

        // イベント・ハンドラの宣言
        protected virtual void OnAttrFormClosed(Form EditForm, EventArgs e)
        {
            // Handlers receive the edit form as sender and null instead of e, so they must not
            // rely on the event arguments; the null check skips raising the event when nobody has
            // subscribed.
            if (AttrFormClosed != null)
            {
                AttrFormClosed(EditForm, null);
            }
        }
    }
}
