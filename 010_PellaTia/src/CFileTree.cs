/*
 * Walks every file under a root directory depth-first, yielding FileInfo objects one at a time
 * through a single private enumerator that the outer class only wraps and forwards to. The
 * enumerator keeps a stack of directory enumerators, one per level being walked, and swaps its
 * file enumerator each time it enters an accepted subdirectory, raising TreeFolderChanged just
 * before that directory's files are yielded. An optional list of case-insensitive regexes decides
 * which subdirectories are entered, and GetSize applies the same rule when summing file lengths.
 * Total and Current are plain storage that callers use to track progress against that size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace PellaTia
{
    /// <summary>
    /// ディレクトリツリーの列挙
    /// </summary>
    public class CFileTree : IEnumerable
    {
        /// <summary>ディレクトリ列挙のデリゲード</summary>
        public delegate void TreeFolderChangeHandler(DirectoryInfo FolderInfo);
        /// <summary>
        /// The one enumerator behind this tree; the filter, the event, GetSize and GetEnumerator
        /// all reach its state, so they act on the same walk.
        /// </summary>
        private CFileTreeEnumerator m_FileTreeEnumerator;
        /// <summary>データ合計サイズ</summary>
        private double m_Total;
        /// <summary>現在のデータ合計</summary>
        private double m_Current;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="path"></param>
        public CFileTree(string path)
        {
            // Building the enumerator lists the root directory at once, so the path has to exist
            // when the tree is constructed.
            m_FileTreeEnumerator = new CFileTreeEnumerator(path);
        }

        /// <summary>リセットしこれより先頭から始める</summary>
        public void Reset()
        {
            m_FileTreeEnumerator.Reset();
        }

        /// <summary>データ合計サイズ</summary>
        public double Total
        {
            set { m_Total = value; }
            get { return m_Total; }
        }

        /// <summary>現在のデータ合計</summary>
        public double Current
        {
            set { m_Current = value; }
            get { return m_Current; }
        }

        /// <summary>
        /// 指定ディレクトリの合計サイズを取得
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public long GetSize(DirectoryInfo d)
        {
            return m_FileTreeEnumerator.GetSize(d);
        }

        /// <summary>
        /// 先頭の親ディレクトリの合計サイズを取得
        /// </summary>
        /// <returns></returns>
        public long GetSize()
        {
            // Measures from the same root path the enumerator was built with, so the size covers
            // the tree that foreach walks, under the same directory filter.
            DirectoryInfo d = new DirectoryInfo(m_FileTreeEnumerator.RootPath);

            return m_FileTreeEnumerator.GetSize(d);
        }

        public IEnumerator GetEnumerator()
        {
            // Each call hands back the same enumerator object rather than a new one, so a second
            // foreach continues from where the first left off and needs Reset to start from the
            // root again.
            return m_FileTreeEnumerator;
        }

        /// <summary>
        /// ディレクトリを列挙すうるかしないかのフィルタ
        /// </summary>
        public string[] EnumerateFilterPattern
        {
            set { m_FileTreeEnumerator.EnumerateFilterPattern = value; }
            get { return m_FileTreeEnumerator.EnumerateFilterPattern; }
        }

        /// <summary> ディレクトリを列挙したときに発生するイベント</summary>
        public event TreeFolderChangeHandler TreeFolderChanged
        {
            // Handlers are stored on the inner enumerator, which is the object that raises the
            // event during MoveNext.
            add { m_FileTreeEnumerator.TreeFolderChanged += value; }
            remove { m_FileTreeEnumerator.TreeFolderChanged -= value; }
        }

        /// <summary>
        /// ファイルのツリーを一つ一つの列挙していく子クラス
        /// </summary>
        private class CFileTreeEnumerator : IEnumerator
        {

            /// <summary>列挙ディレクトリ</summary>
            private string m_DirPath;
            /// <summary>ファイル列挙</summary>
            private IEnumerator m_FileEnumerator;
            /// <summary>ディレクトリ列挙リスト</summary>
            private Stack m_DirEnumerators;
            /// <summary>列挙の深さ</summary>
            private int m_Depth;
            /// <summary>無視リスト</summary>
            private string[] m_NotEnumerateFilter;
            /// <summary>実行リスト正規表現</summary>
            private Regex[] m_EnumeratePattern;
            /// <summary>実行リスト文字列</summary>
            private string[] m_EnumeratePatternString = new string[] { "フィルターは設定されていません。" };
            /// <summary>ディレクトリ列挙のデリゲード</summary>
            public event CFileTree.TreeFolderChangeHandler TreeFolderChanged;

            /// <summary>
            /// 初期化
            /// </summary>
            /// <param name="path"></param>
            public CFileTreeEnumerator(string path)
            {
                m_DirPath = path;
                m_DirEnumerators = new Stack();
                // Reset leaves the root's directory enumerator on the stack, which MoveNext relies
                // on from its first call.
                Reset();
            }
            /// <summary>リセットしこれより先頭から始める</summary>
            public void Reset()
            {
                DirectoryInfo d = new DirectoryInfo(m_DirPath);
                // Clearing drops enumerators left from an earlier walk, so after the push below
                // the stack holds exactly the root's enumerator.
                m_DirEnumerators.Clear();

                m_FileEnumerator = d.GetFiles().GetEnumerator();
                m_FileEnumerator.Reset();

                IEnumerator dirEnumerator;
                dirEnumerator = d.GetDirectories().GetEnumerator();
                dirEnumerator.Reset();

                m_DirEnumerators.Push(dirEnumerator);
            }
            /// <summary>
            /// 列挙するツリーのルートパス
            /// </summary>
            public string RootPath
            {
                get { return m_DirPath; }

            }

            /// <summary>現在の列挙しているファイル</summary>
            public object Current
            {
                // Returns the FileInfo from whichever directory's file list is active; it is only
                // meaningful after MoveNext has returned true.
                get { return m_FileEnumerator.Current; }
            }

            /// <summary>
            /// 列挙しないディレクトリのパターン
            /// </summary>
            public string[] NotEnumerateFilter
            {
                set { m_NotEnumerateFilter = value; }
                get { return m_NotEnumerateFilter; }
            }

            /// <summary>
            /// 列挙するディレクトリのパターン
            /// </summary>
            public string[] EnumerateFilterPattern
            {
                set
                {
                    m_EnumeratePatternString = value;

                    // One Regex is built per string with IgnoreCase, in the same order as the
                    // strings, so GetSize and MoveNext can match directory names without building
                    // regexes each time.
                    m_EnumeratePattern = ((Regex[])(Array.CreateInstance(typeof(Regex), m_EnumeratePatternString.Length)));
                    for (int i = 0; i < m_EnumeratePatternString.Length; i++)
                    {
                        m_EnumeratePattern[i] = new Regex(m_EnumeratePatternString[i], RegexOptions.IgnoreCase);
                    }
                }
                get { return m_EnumeratePatternString; }
            }

            /// <summary>
            /// サイズを取得
            /// </summary>
            /// <param name="d"></param>
            /// <returns></returns>
            public long GetSize(DirectoryInfo d)
            {
                // Adds up the lengths of this directory's files, then recurses into each accepted
                // subdirectory; files directly in d are counted whatever the filter. For example,
                // d holding files of 100 and 50 bytes plus one accepted subdirectory with a
                // 30-byte file gives 180.
                long dSize = 0;
                FileInfo[] fi = d.GetFiles();
                foreach (FileInfo f in fi)
                {
                    dSize += f.Length;
                }
                DirectoryInfo[] di = d.GetDirectories();
                bool bRet;
                foreach (DirectoryInfo de in di)
                {
                    bRet = true;
                    // With no patterns set every subdirectory is accepted; otherwise it is
                    // accepted when at least one regex matches its name, the name alone rather
                    // than the full path.
                    if (m_EnumeratePattern != null && m_EnumeratePattern[0] != null)
                    {
                        bRet = false;
                        foreach (Regex r in m_EnumeratePattern)
                        {
                            bRet |= r.IsMatch(de.Name);
                        }
                    }
                    if (bRet)
                    {
                        dSize += GetSize(de);

                    }
                }

                return dSize;
            }

            /// <summary>
            /// 列挙していく
            /// </summary>
            /// <returns></returns>
            public bool MoveNext()
            {

                //もしファイルの列挙が終わったらなら
                if (!m_FileEnumerator.MoveNext())
                {
                    //現在のディレクトリをスタックの一番上から取り出す
                    IEnumerator denum = (IEnumerator)m_DirEnumerators.Peek();

                    //ディレクトリの列挙が終わる（もしくは列挙できるディレクトリがなくなる）までディレクトリを列挙させる
                    while (denum.MoveNext())
                    {
                        //もし列挙するディレクトリが見つかれば
                        DirectoryInfo d = (DirectoryInfo)denum.Current;

                        bool bRet = true;
                        // Same acceptance rule as GetSize, so the bytes counted there belong to
                        // the same directories this walk yields files from.
                        if (m_EnumeratePattern != null && m_EnumeratePattern[0] != null)
                        {
                            bRet = false;
                            foreach (Regex r in m_EnumeratePattern)
                            {
                                bRet |= r.IsMatch(d.Name);
                            }
                        }
                        if (bRet)
                        {
                            //ディレクトリ列挙のイベントを起こさせる
                            TreeFolderChanged(d);

                            //次に列挙する子ディレクトリのファイルの列挙を用意する
                            m_FileEnumerator = d.GetFiles().GetEnumerator();
                            m_FileEnumerator.Reset();

                            //次に列挙する子ディレクトリのディレクトリの列挙を用意する
                            denum = ((DirectoryInfo)(d)).GetDirectories().GetEnumerator();
                            denum.Reset();
                            m_DirEnumerators.Push(denum);
                            m_Depth = (m_Depth + 1);
                            // With d's files active and d's subdirectory enumerator pushed, the
                            // call recurses to yield d's first file, or to descend or climb back
                            // if d has none. For a root holding file a and subdirectories X (file
                            // x1) and Y (file y1), the walk yields a, raises the event for X,
                            // yields x1, pops X's enumerator, resumes the root's, raises the event
                            // for Y, yields y1, then pops Y's and the root's and returns false.
                            return MoveNext();
                        }
                    }

                    //今の階層のディレクトリの列挙が終わったら上の階層に戻る

                    try
                    {
                        // Popping the exhausted level lets the next MoveNext resume the parent's
                        // directory enumerator where it stopped; the file enumerator stays
                        // exhausted, so that call goes straight to the parent's directories.
                        m_DirEnumerators.Pop();
                        if (m_DirEnumerators.Count == 0)
                        {
                            // An empty stack means the root's directories are done, which ends the
                            // walk.
                            return false;
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    return MoveNext();
                }
                return true;
            }
        }
    }
}
