/*
 * Lays out a notes string into paragraphs and runs of words and spaces, wrapped to a pixel width,
 * and shows that text in a popup. NotesMap splits the text at carriage returns into NotesPara
 * objects. Each NotesPara holds NotesWord entries for measured runs of non-space characters and
 * for runs of spaces, each with an absolute rectangle. Setting the font name, font size, width or
 * text reruns Map, which rebuilds the whole layout. Draw then paints only the text runs inside a
 * source rectangle, and PopupPeekNotes uses a NotesMap to size and place a popup, then blocks
 * until it closes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
	/// <summary>
	/// NotesWord クラスは メモ用の文字列部分構成要素 を納めます。
	/// </summary>
	public class NotesWord
	{
		/// <summary>
		/// メモ帳用の単語情報の内容。
		/// </summary>
		public bool is_text;
		/// <summary>
		/// fnum selects a font from MyFont, and Map only ever uses 0. index and length locate the
		/// run in the notes string for Draw's Substring.
		/// </summary>
		public int fnum;
		public int index;
		public int length;
		/// <summary>
		/// area is in whole-layout coordinates, not relative to the paragraph.
		/// </summary>
		public Rectangle area;

		/// <summary>
		/// 空の値を指定して初期化を行います。
		/// </summary>
		public NotesWord()
		{
			is_text = false;
			fnum = 0;
			index = 0;
			length = 0;
			area = Rectangle.Empty;
		}

		/// <summary>
		/// ヘルパマクロです。 値を指定して初期化を行います。
		/// </summary>
		public NotesWord(
				bool is_text,
				int fnum,
				int index,
				int length,
				int x,
				int y,
				int width,
				int height
			)
		{
			this.is_text = is_text;
			this.fnum = fnum;
			this.index = index;
			this.length = length;
			this.area = new Rectangle(
						x,
						y,
						width,
						height
					);
		}

		/// <summary>
		/// ヘルパマクロです。 値を指定して初期化を行います。
		/// </summary>
		public NotesWord(
				bool is_text,
				int fnum,
				int index,
				int length,
				Rectangle area
			)
		{
			this.is_text = is_text;
			this.fnum = fnum;
			this.index = index;
			this.length = length;
			this.area = area;
		}
	} // End of NotesWord.

	/// <summary>
	/// NotesPara クラスは メモ用の文字列項目 を納めます。
	/// </summary>
	public class NotesPara
	{
		/// <summary>
		/// メモ帳用の段落情報の内容。
		/// </summary>
		public int index;
		/// <summary>
		/// index is the notes offset just past the previous line break; length covers the
		/// paragraph's runs but not its own line break; area's height spans all its wrapped lines.
		/// </summary>
		public int length;
		public Rectangle area;
		/// <summary>
		/// Holds NotesWord runs in layout order, left to right and then line by line; space runs
		/// sit between text runs.
		/// </summary>
		internal ArrayList list;

		/// <summary>
		/// 空の値を指定して初期化を行います。
		/// </summary>
		public NotesPara()
		{
			index = 0;
			length = 0;
			area = Rectangle.Empty;
			list = new ArrayList();
		}

		/// <summary>
		/// ヘルパマクロです。 値を指定して初期化を行います。
		/// </summary>
		public NotesPara(
				int index,
				int length,
				int x,
				int y,
				int width,
				int height
			)
		{
			this.index = index;
			this.length = length;
			this.area = new Rectangle(
						x,
						y,
						width,
						height
					);
			list = new ArrayList();
		}

		/// <summary>
		/// ヘルパマクロです。 値を指定して初期化を行います。
		/// </summary>
		public NotesPara(
				int index,
				int length,
				Rectangle area
			)
		{
			this.index = index;
			this.length = length;
			this.area = area;
			list = new ArrayList();
		}

		/// <summary>
		/// 現在の単語数を返します。
		/// </summary>
		public int Count
		{
			// Counts space runs too, unlike NumWord.
			get { return list.Count; }
		}

		/// <summary>
		/// 単語数を返します。
		/// </summary>
		public int NumWord
		{
			get
			{
				int n = 0;
				foreach ( NotesWord v in list )
				{
					if ( v.is_text )
					{
						n ++;
					}
				}
				return n;
			}
		}

		/// <summary>
		/// NotesPara の単語を返します。
		/// </summary>
		public NotesWord this[int i]
		{
			get{ return (NotesWord)list[i]; }
		}
	} // End of NotesPara.

	/// <summary>
	/// NotesMap クラスは メモ帳の描画用データ を納めます。
	/// </summary>
	public class NotesMap
	{
		/// <summary>
		/// MyFont クラスは メモ帳の描画用フォント を納めます。
		/// </summary>
		public class MyFont
		{
			/// <summary>
			/// 描画用フォント名。
			/// </summary>
			public string font_name;

			/// <summary>
			/// 描画用フォントの高さ。
			/// </summary>
			public float font_size;

			/// <summary>
			/// フォントコレクション。
			/// </summary>
			internal ArrayList list;

			/// <summary>
			/// 空白文字一つ分の大きさ。
			/// </summary>
			public Size cell;

			/// <summary>
			/// 描画用の空白文字の長さ。
			/// 空白文字一つ分の幅の 8 割です。
			/// </summary>
			public int space;

			/// <summary>
			/// 空の値を指定して初期化を行います。
			/// </summary>
			public MyFont()
			{
				font_name = "Microsoft Sans Serif";
				font_size = 16;
				list = new ArrayList();
				cell = Size.Empty;
				space = 0;
				// Reset builds the font from font_name and font_size, so both must be set before
				// it runs.
				Reset();
			}

			/// <summary>
			/// ヘルパマクロです。
			/// MyFont クラスのインスタンスを初期化します。
			/// </summary>
			public MyFont(string font_name, float font_size)
			{
				this.font_name = font_name;
				this.font_size = font_size;
				list = new ArrayList();
				cell = Size.Empty;
				space = 0;
				Reset();
			}

			/// <summary>
			/// MyFont クラスのデストラクタです。
			/// </summary>
			~MyFont()
			{
				// The finalizer frees the fonts that were not freed before; the setters free the
				// old fonts when they replace font.
				Free();
			}

			/// <summary>
			/// 格納数を返します。
			/// </summary>
			public int Count
			{
				get { return list.Count; }
			}

			/// <summary>
			/// MyFont 番号のフォントを返します。
			/// </summary>
			public Font this[int i]
			{
				get{ return (Font)list[i]; }
			}

			/// <summary>
			/// MyFont のリソースをリセットします。
			/// </summary>
			private void Reset()
			{
				// 描画用のフォント。
				list.Clear();
				// GraphicsUnit.Pixel makes font_size a pixel height, so layout sizes scale
				// directly with the requested size.
				list.Add( new Font(
					font_name,
					font_size,
					FontStyle.Regular,
					GraphicsUnit.Pixel, 0
				) );

				// イニシャライズ。
				Bitmap mem0 = new Bitmap( 1, 1 );
				// The 1x1 bitmap exists only to get a Graphics for measuring.
				Graphics g = Graphics.FromImage( mem0 );
				int ftype = 0;

				// 空白文字一つ分の大きさを測り、描画用の空白は控えめな長さにしておく。
				cell = g.MeasureString( " ", this[ftype] ).ToSize();
				// The int cast truncates: a measured cell 5 pixels wide gives a space run width of
				// 4 per space.
				space = (int)(cell.Width * 0.8f);

				g.Dispose();
				mem0.Dispose();
			}

			/// <summary>
			/// MyFont のリソースをフリーします。
			/// </summary>
			internal void Free()
			{
				foreach ( Font it in list )
				{
					it.Dispose();
				}
				// Clearing after disposal makes a later Free, such as the finalizer's, a no-op.
				list.Clear();
			}
		} // End of MyFont.

		/// <summary>
		/// Replaced as a whole by the setters rather than changed in place; Map and Draw read fonts
		/// from it.
		/// </summary>
		private MyFont font;
		/// <summary>
		/// Wrap width in pixels; at 0, every word that does not open a line wraps onto a new line.
		/// </summary>
		private int width;
		private string notes;

		/// <summary>
		/// 作成された NotesPara コレクション。
		/// </summary>
		internal ArrayList list;

		/// <summary>
		/// 値の空初期化を行います。
		/// </summary>
		public NotesMap()
		{
			font = new MyFont();
			width = 0;
			notes = string.Empty;
			list = new ArrayList();
			Map();
		}

		public string FontName {
			get
			{
				return this.font.font_name;
			}
			set
			{
				// The argument this.font.font_size is read from the old MyFont before the new one
				// is assigned, so the other setting carries over.
				this.font.Free();
				this.font = new MyFont( value, this.font.font_size );
				Map();
			}
		}
		
		public float FontSize {
			get
			{
				return this.font.font_size;
			}
			set
			{
				this.font.Free();
				this.font = new MyFont( this.font.font_name, value );
				Map();
			}
		}

		public int TheWidth {
			get
			{
				return this.width;
			}
			set
			{
				// Every setter reruns the full layout, so setting four properties lays the text
				// out four times.
				this.width = value;
				Map();
			}
		}

		public int TheHeight {
			get
			{
				int ret = 0;
				if ( list.Count > 0 )
				{
					// Paragraphs stack downward, so the last Bottom is the total height. Map
					// always adds at least one paragraph, so empty notes still give one line
					// height.
					ret = ((NotesPara)list[list.Count-1]).area.Bottom;
				}
				return ret;
			}
		}

		public string TheNotes {
			get
			{
				return notes;
			}
			set
			{
				notes = value;
				Map();
			}
		}

		/// <summary>
		/// NotesPara の格納数を返します。
		/// </summary>
		public int Count
		{
			get { return list.Count; }
		}

		/// <summary>
		/// 単語を含んでいる段落数を返します。
		/// 連続するスペースのみの行や、エンターで生まれる空白の行は数えません。
		/// </summary>
		public int NumParagraph
		{
			get
			{
				int n = 0;
				foreach ( NotesPara v in list )
				{
					// A paragraph holding only spaces, or an empty line, has NumWord 0.
					if ( v.NumWord > 0 )
					{
						n ++;
					}
				}
				return n;
			}
		}

		/// <summary>
		/// 単語数を返します。スペースは数えません。
		/// </summary>
		public int NumWord
		{
			get
			{
				int n = 0;
				foreach ( NotesPara v in list )
				{
					n += v.NumWord;
				}
				return n;
			}
		}

		/// <summary>
		/// 段落の中で最も広い段落の幅を返します。
		/// </summary>
		public int ActualWidth
		{
			get
			{
				int n = 0;
				foreach ( NotesPara v in list )
				{
					// Line widths include trailing space runs.
					n = Math.Max( n, v.area.Width );
				}
				return n;
			}
		}

		/// <summary>
		/// NotesPara の段落を返します。
		/// </summary>
		public NotesPara this[int i]
		{
			get{ return (NotesPara)list[i]; }
		}

		// Draw のオーバーロード関数

		/// <summary>
		/// Draw のヘルパー関数です。
		/// </summary>
		public void Draw(
				Graphics g,
				int tx,
				int ty,
				Rectangle source,
				Color color
			)
		{
			Draw( g, new Point(tx,ty), source, color );
		}

		/// <summary>
		/// NotesMap の 描画を行います。
		/// </summary>
		public void Draw(
				Graphics g,
				Point target,
				Rectangle source,
				Color color
			)
		{
			Brush brush = new SolidBrush( color );
			for ( int uu=Count, u=0; u<uu; u++ )
			{
				NotesPara para = this[u];
				// Testing the paragraph first skips all of its words when it lies outside source.
				if ( source.IntersectsWith( para.area ) )
				{
					for ( int vv=para.Count, v=0; v<vv; v++ )
					{
						NotesWord word = para[v];
						if ( word.is_text )
						{
							if ( source.IntersectsWith( word.area ) )
							{
								// Maps source onto target: a word at (40,30) with source at (0,20)
								// and target (5,5) is drawn at (45,15).
								g.DrawString(
									notes.Substring( word.index, word.length ),
									this.font[word.fnum],
									brush,
									word.area.Left-source.Left+target.X,
									word.area.Top-source.Top+target.Y
								);
							}
						}
					}
				}
			}
			brush.Dispose();
		}

		/// <summary>
		/// NotesMap の粒度の 位置調整を行います。
		/// </summary>
		private void Map()
		{
			Bitmap mem0 = new Bitmap( 1, 1 );
			Graphics g = Graphics.FromImage( mem0 );

			int ftype = 0;
			// Every line is one space-cell high, whatever the word.
			int height = font.cell.Height;

			int len = 0;
			int left = 0;
			int top = 0;

			list.Clear();
			NotesPara para = new NotesPara();

			// 大枠（全体）を作成しているループ。
			// スペース（またはエンター）と単語を合体しています。
			int t = 0;
			int u = 0;
			int i = 0;
			while ( true )
			{
				char c = '\0';
				if ( i < notes.Length )
				{
					c = notes[i];
				}

				// '\0' marks the end of the text, so a NUL inside the notes also ends layout. A
				// space after a word flushes the word without consuming that space.
				if ( (c == '\0') || (c == '\r') || ((c == ' ') && (u > 0)) )
				{
					// Taken before the pending spaces are added, so a word after leading spaces on
					// a fresh line is never wrapped.
					bool no_first = left != 0;
					if ( t > 0 )
					{
						int w = font.space * t;
						NotesWord word = new NotesWord(
							false,
							ftype,
							len,
							t,
							para.area.X+left,
							para.area.Y+top,
							w,
							height
						);
						para.list.Add( word );
						len += t;
						left += w;

						t = 0;
					}

					if ( u > 0 )
					{
						// 単語長とフォントが判明した段階で、単語の長さを「実物」取得する。
						int w = g.MeasureString(
							notes.Substring( len, u ),
							this.font[ftype]
						).ToSize().Width;

						// Example: width 100, left 24 and a word 80 wide gives 104 > 100. The
						// line's width of 24 is recorded, and the word starts at x 0 one line
						// lower.
						if ( no_first && left+w > this.width )
						{
							para.area.Width = Math.Max( para.area.Width, left );
							left = 0;
							top += height;
						}

						NotesWord word = new NotesWord(
							true,
							ftype,
							len,
							u,
							para.area.X+left,
							para.area.Y+top,
							w,
							height
						);
						para.list.Add( word );
						len += u;
						left += w;

						u = 0;
					}

					if ( c == '\0' )
					{
						// top ends one line below the last line, so it becomes the paragraph
						// height.
						para.area.Width = Math.Max( para.area.Width, left );
						left = 0;
						top += height;
						para.area.Height = top;
						para.length = len - para.index;
						list.Add( para );
						break;
					}
					else if ( c == '\r' )
					{
						// A "\r\n" pair is one break; a lone '\n' falls to the else branch and is
						// laid out as a word character.
						i ++;
						if ( i < notes.Length )
						{
							c = notes[i];
							if ( c == '\n' )
							{
								i ++;
							}
						}
						para.area.Width = Math.Max( para.area.Width, left );
						left = 0;
						top += height;
						para.area.Height = top;
						para.length = len - para.index;
						list.Add( para );
						// The next paragraph's runs start after the break characters, which belong
						// to no run.
						len = i;
						top = 0;
						// The new paragraph starts at x 0, directly below the one just closed.
						para = new NotesPara( len, 0, 0, para.area.Bottom, 0, 0 );
					}
					// 単語の直後のスペースは、次の周回で数え直します。
				}
				else
				{
					// スペース文字は単語と分けて処理します。
					if ( c == ' ' )
					{
						t ++;
					}
					else
					{
						// Every non-space character here, including tabs, extends the pending
						// word.
						u ++;
					}
					i ++;
				}
			} // End of main loop.

			g.Dispose();
			mem0.Dispose();
		}
	}

	/// <summary>
	/// PopupPeekNotes クラスは メモをポップアップ表示するウィンドウの制御を行います。
	/// </summary>
	public class PopupPeekNotes
	{
		/// <summary>
		/// 空で初期化します。
		/// </summary>
		public PopupPeekNotes()
		{
		}

		/// <summary>
		/// メモをポップアップ表示し、閉じられてから制御を抜けます。
		/// </summary>
		public DialogResult Peek(
				Form parent_form,
				XmlElement lang_element,
				float grow_rate,
				string the_notes,
				Rectangle c_area
			)
		{
			// 幅は 320 * grow_rate で折り返し、高さは幅を上限に可視エリアを作る。

			// 表示エリアを測定
			Rectangle work_area = Screen.GetWorkingArea( c_area );
			int go_right = c_area.Right;
			// Room from c_area's left edge to the right edge of its screen's work area.
			int go_right_cap = work_area.Right - c_area.Left;

			// スライドの方向を設定。
			PopupSlide slide_in = PopupSlide.By0ToOpacity100; // 起動時
			PopupSlide slide_out = PopupSlide.ByOpacity0To100; // 完了時

			// ポップアップの飾りのサイズ。
			int width_cap = 8 * 2; // ちょいと余分に確保しておこう。
			// Each cap is added on both sides: notes 200 by 40 give a popup of 16+200+16 = 232 by
			// 12+40+12 = 64.
			int height_cap = 6 * 2; // ちょいと余分に確保しておこう。

			// 座り込むポップアップの左上座標。
			int left = 0;
			int top = 0;

			// やってくるポップアップの大きさ。
			int width = 0;
			int height = 0;

			// ポップアップの大きさを計算してみる。
			NotesMap tmap = new NotesMap();
			tmap.FontName = "Microsoft Sans Serif";
			tmap.FontSize = 12.0f*grow_rate;
			tmap.TheWidth = (int)(320.0f*grow_rate);
			tmap.TheNotes = the_notes;
			int notes_width = tmap.ActualWidth;
			int notes_height = tmap.TheHeight;
			// The visible notes area is never taller than the wrap width; at grow_rate 1 that is
			// 320.
			if ( notes_height > tmap.TheWidth )
			{
				notes_height = tmap.TheWidth;
			}
			width = width_cap + notes_width + width_cap;
			height = height_cap + notes_height + height_cap;

			// 座り込むポップアップの左上座標を計算する。
			if ( (width < go_right_cap) || (go_right < go_right_cap) )
			{
				// やってくるポップアップの地点にウィンドウが座り込む。
				left = Math.Min( c_area.Left, work_area.Right-width );
				// When the popup fits right of c_area.Left, its left is c_area.Left, pulled in to
				// the work area's right edge. Otherwise its right edge meets c_area.Right, clamped
				// at x 0. In both cases its bottom meets c_area.Bottom, clamped at y 0 rather than
				// the work area top.
				top = Math.Max( c_area.Bottom-height, 0 );
			}
			else
			{
				// やってくるポップアップの地点から右寄せでウィンドウが座り込む。
				left = Math.Max( c_area.Right-width, 0 );
				top = Math.Max( c_area.Bottom-height, 0 );
			}

			// ポップアップもどき
			FormShadow shadow = new FormShadow();
			// The shadow is started on the parent before the popup exists and is tied to it only
			// after the popup's Start.
			shadow.Start( parent_form );

			// メモのポップアップ。
			FormPeekNotes pop_winform = new FormPeekNotes( tmap,
				new Rectangle( 0, 0, notes_width, notes_height )
			);

			// 言語リソースを適用。
			if ( lang_element != null )
			{
				LangManager.PullControl( lang_element, pop_winform );
			}

			// ポップアップ作成&開始。
			pop_winform.Start( parent_form, left, top, width, height );
			// Start gives the popup its bounds before ShadowTo and SlideIn use it.
			shadow.ShadowTo( pop_winform );

			// ポップアップもどき
			shadow.SlideIn( pop_winform, slide_in );

			// 閉じられるまで待つ。
			DialogResult dr = pop_winform.Wait();

			// ポップアップの終了。
			shadow.SlideOut( pop_winform, slide_out );
			// Both are stopped only after the slide-out, then disposed; the DialogResult from Wait
			// is returned.
			shadow.Stop();
			pop_winform.Stop();

			// 形跡を隠滅しよう。
			shadow.Dispose();
			pop_winform.Dispose();

			return dr;
		}
	}
}
