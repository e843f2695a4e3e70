/*
 * Deletes map figures through a mouse-driven state machine. EditStart enters Search mode, a left
 * click hit-tests and collects candidates, right clicks cycle through them, a left click confirms
 * one (Certify), and a further left click deletes it. The mode lives in m_ActionMode, the
 * candidates and position in m_SelectItems and m_SelectIndex, and the highlighted figure in
 * m_SelectItem. m_bDoing makes both mouse handlers ignore clicks while a deletion runs. A
 * deletion, a cancel or running past the last candidate returns to Search through EditStart.
 */
namespace Rsn
{
    using ActiveMap.Map.MapObject;
    using System;
    using System.Collections;
    using System.Windows.Forms;

    public class CEditDelete : CEditCommon
    {
        public CEditDelete(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData) : base(mode, EditFigure, EditData)
        {
        }

        /// <summary>
        /// The left button advances the workflow one step: Search runs a hit test, Select confirms
        /// the highlighted candidate, and Certify performs the deletion; any other mode is ignored.
        /// </summary>
        public override int MouseUpProcL(IVertex vtMap)
        {
            if (this.m_bDoing)
            {
                return 0;
            }
            switch (this.m_ActionMode)
            {
                case EditActionMode.Search:
                    this.SearchFigure();
                    break;

                case EditActionMode.Select:
                    this.CertifyFigure();
                    break;

                case EditActionMode.Certify:
                    this.EditFigure();
                    break;
            }
            return 0;
        }

        /// <summary>
        /// The right button backs out or cycles: in Select or SelectAdd it moves to the next
        /// candidate, in Search it ends the command, and in Certify it drops the confirmed figure
        /// and restarts the search.
        /// </summary>
        public override int MouseUpProcR()
        {
            if (this.m_bDoing)
            {
                return 0;
            }
            switch (this.m_ActionMode)
            {
                case EditActionMode.Select:
                case EditActionMode.SelectAdd:
                    this.SelectFigure();
                    break;

                case EditActionMode.Search:
                    this.EditEnd();
                    break;

                case EditActionMode.Certify:
                    this.EditStart();
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Resets to Search mode and restores the default colours of the edited layer; for Tika
        /// data the Kouji layer in m_EditLayer2 is reset as well.
        /// </summary>
        public override void EditStart()
        {
            MapCtrl mapCtrl1 = this.m_RsnCommon.MapCtrl1;
            this.m_ActionMode = EditActionMode.Search;
            this.SetMouseRect(true);
            base.EditStart();
            this.SetColorLight();
            this.m_EditFigure.SetULayerColorDefault(this.m_RsnCommon.EditMapClientKey, this.m_EditData.Type, this.m_EditLayer, true);
            if (this.m_EditData.Type == DataKind.Tika)
            {
                this.m_EditFigure.SetULayerColorDefault(this.m_RsnCommon.EditMapClientKey, DataKind.Kouji, this.m_EditLayer2, true);
            }
            mapCtrl1.InvalidateCtrl();
        }

        private void SearchFigure()
        {
            MapCtrl mapCtrl1 = this.m_RsnCommon.MapCtrl1;
            CAMObjects aMObjects = null;
            CMapIntList list = null;
            list = new CMapIntList();
            list.Add(mapCtrl1.DefaultMapClientID);
            // Only the control's default map client is searched. Map data is reduced to single
            // items and every other kind to grouped items.
            aMObjects = this.SearchFigure(list, false);
            ArrayList figure = null;
            if (this.m_EditData.Type == DataKind.Map)
            {
                figure = this.GetSingleItem(aMObjects);
            }
            else
            {
                figure = this.GetGroupItem(aMObjects);
            }
            // With no hit the mode stays Search, so the next left click simply searches again.
            if (figure.Count < 1)
            {
                MessageBox.Show("図形が見つかりません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                this.m_SelectItems = figure;
                this.SelectFigure();
            }
        }

        private void SelectFigure()
        {
            string str;
            if (this.m_SelectItems != null)
            {
                CSelectAM tag = null;
                MapCtrl mapCtrl1 = this.m_RsnCommon.MapCtrl1;
                // The index is advanced before it is used and the previous highlight is cleared,
                // so each call both steps forward and removes the old candidate's fill.
                this.m_SelectIndex++;
                mapCtrl1.ClearFillItem(this.m_SelectItem);
                // Stepping past the last candidate cancels the selection by restarting the search.
                if (this.m_SelectIndex >= this.m_SelectItems.Count)
                {
                    this.EditStart();
                }
                else
                {
                    tag = (CSelectAM) this.m_SelectItems[this.m_SelectIndex];
                    this.m_SelectItem = tag.Parent;
                    this.m_EditFigure.SetFillItem(this.m_SelectItem, this.m_EditData);
                    mapCtrl1.FillItem(this.m_SelectItem);
                    this.m_EditFigure.SetULayerColorLight();
                    // A lone candidate skips Select mode and is confirmed at once, so one more
                    // left click deletes it.
                    if (this.m_SelectItems.Count == 1)
                    {
                        this.CertifyFigure();
                    }
                    else
                    {
                        this.m_ActionMode = EditActionMode.Select;
                        mapCtrl1.InvalidateCtrl();
                        str = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
                        // On the last candidate the prompt offers cancel, e.g. at index 2 of three
                        // candidates, because the next right click runs past the list and
                        // restarts; earlier indexes offer the next figure.
                        if (this.m_SelectIndex >= (this.m_SelectItems.Count - 1))
                        {
                            str = str + "ｷｬﾝｾﾙ";
                        }
                        else
                        {
                            str = str + "次の図形";
                        }
                        this.m_RsnCommon.SetMainText(str);
                    }
                }
            }
        }

        private void CertifyFigure()
        {
            // Without a highlighted figure the mode is left unchanged.
            if (this.m_SelectItem != null)
            {
                MapCtrl mapCtrl1 = this.m_RsnCommon.MapCtrl1;
                this.m_ActionMode = EditActionMode.Certify;
                this.m_RsnCommon.SetMainText(this.GetMsgText());
                mapCtrl1.InvalidateCtrl();
            }
        }

        private void EditFigure()
        {
            MapCtrl mapCtrl1 = this.m_RsnCommon.MapCtrl1;
            IRect rect;
            FigureType figureType = this.m_EditData.GetFigureType();
            // m_bDoing stays set for the whole deletion, so clicks arriving meanwhile are dropped
            // until it is cleared at the end.
            if (!this.m_bDoing)
            {
                CRsnCommon.UpdateFigure = true;
                this.m_bDoing = true;
                this.SetMouseRect(false);
                // Undo state is captured before removal, while m_SelectItem still refers to the
                // figure.
                this.m_EditFigure.UndoData = this.m_EditData;
                this.m_EditFigure.UndoItem = this.m_SelectItem;
                // Repaints are held off during DeleteItem; afterwards the attribute data is
                // removed and EditStart repaints once.
                mapCtrl1.NotInvalidate = true;
                mapCtrl1.MousePointer = Cursors.WaitCursor;
                rect = this.DeleteItem(this.m_SelectItem);
                mapCtrl1.NotInvalidate = false;
                this.DeleteAttr(this.m_SelectItem, this.m_EditData, true);
                this.EditStart();
                this.m_bDoing = false;
            }
        }
    }
}
