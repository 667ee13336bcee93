/*
 * Colors C# syntax in a RichEditControl. Execute tokenizes the control's whole text with the
 * DevExpress C# parser, and ApplySyntaxHighlight builds one highlight style per token category
 * from the current skin colors. ProcessToken picks a style by category, and CreateSyntaxHighlight
 * turns each token's line/offset range into an absolute document position. The tokens are applied
 * to the document in a single call. SkinColorProvider reads colors from the default look-and-feel
 * skin, with fixed fallback colors when no skin is found, and any exception during tokenizing or
 * applying is caught and ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.CodeParser;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;

namespace App.Schematics
{

	public class SyntaxHighlighter : ISyntaxHighlightService
	{
		private readonly RichEditControl subscribedControl;
		private SkinColorProvider colorProvider;
		private SyntaxHighlightProperties stringProperties;
		private SyntaxHighlightProperties keywordProperties;
		private SyntaxHighlightProperties commentProperties;
		private SyntaxHighlightProperties xmlCommentProperties;
		private SyntaxHighlightProperties defaultProperties;

		public SyntaxHighlighter(RichEditControl control)
		{
			this.subscribedControl = control;
			colorProvider = new SkinColorProvider(UserLookAndFeel.Default);
		}

		private void ApplySyntaxHighlight(TokenCollection collection)
		{
			// Styles are rebuilt on every run, before the empty-collection check, so a skin change
			// shows up on the next Execute.
			keywordProperties = new SyntaxHighlightProperties();
			keywordProperties.ForeColor = colorProvider.QuestionColor;
			xmlCommentProperties = new SyntaxHighlightProperties();
			xmlCommentProperties.ForeColor = colorProvider.DisabledTextColor;
			commentProperties = new SyntaxHighlightProperties();
			commentProperties.ForeColor = colorProvider.InformationColor;
			stringProperties = new SyntaxHighlightProperties();
			stringProperties.ForeColor = colorProvider.WarningColor;
			defaultProperties = new SyntaxHighlightProperties();
			defaultProperties.ForeColor = colorProvider.TextColor;
			if (collection == null || collection.Count == 0)
				return;
			try
			{
				Document documentsApi = subscribedControl.Document;
				// Tokens are collected first and passed to ApplySyntaxHighlight together rather
				// than applied one by one.
				List<SyntaxHighlightToken> tokenList = new List<SyntaxHighlightToken>(collection.Count);
				foreach (var token in collection)
					ProcessToken((CategorizedToken)token, tokenList);
				documentsApi.ApplySyntaxHighlight(tokenList);
			}
			catch (Exception)
			{
			}
		}

		private void ProcessToken(CategorizedToken categorizedToken, List<SyntaxHighlightToken> tokenList)
		{
			Color backColor = subscribedControl.ActiveView.BackColor;
			SyntaxHighlightToken syntaxHighlightToken = null;

			switch (categorizedToken.Category)
			{
				case TokenCategory.Comment:
					syntaxHighlightToken = CreateSyntaxHighlight(categorizedToken, commentProperties, backColor);
					break;
				case TokenCategory.Keyword:
					syntaxHighlightToken = CreateSyntaxHighlight(categorizedToken, keywordProperties, backColor);
					break;
				case TokenCategory.String:
					syntaxHighlightToken = CreateSyntaxHighlight(categorizedToken, stringProperties, backColor);
					break;
				case TokenCategory.XmlComment:
					syntaxHighlightToken = CreateSyntaxHighlight(categorizedToken, xmlCommentProperties, backColor);
					break;
				default:
					syntaxHighlightToken = CreateSyntaxHighlight(categorizedToken, defaultProperties, backColor);
					break;
			}

			// CreateSyntaxHighlight returns null for a token whose start line is beyond the
			// document's paragraph count, and such a token is skipped.
			if (syntaxHighlightToken == null)
				return;
			tokenList.Add(syntaxHighlightToken);
		}

		private SyntaxHighlightToken CreateSyntaxHighlight(Token categorizedToken, SyntaxHighlightProperties properties, Color color)
		{
			ParagraphCollection documentParagraphs = subscribedControl.Document.Paragraphs;
			if (((ICollection)documentParagraphs).Count < categorizedToken.Range.Start.Line)
				return null;
			int paragraphStart = DocumentHelper.GetParagraphStart(documentParagraphs[categorizedToken.Range.Start.Line - 1]);
			int num1 = paragraphStart + categorizedToken.Range.Start.Offset - 1;
			// For a token spanning lines, the end position is measured from the paragraph where
			// the token ends, not where it starts.
			if (categorizedToken.Range.End.Line != categorizedToken.Range.Start.Line)
				paragraphStart = DocumentHelper.GetParagraphStart(documentParagraphs[categorizedToken.Range.End.Line - 1]);
			int num2 = paragraphStart + categorizedToken.Range.End.Offset - 1;
			return new SyntaxHighlightToken(num1, num2 - num1, properties);
		}

		public void Execute()
		{
			try
			{
				string text = subscribedControl.Text;
				// The full text is tokenized on each call, and the language is always C#.
				TokenCollection collection = TokenCategoryHelperFactory.CreateHelper(ParserLanguageID.CSharp).GetTokens(text);
				ApplySyntaxHighlight(collection);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Does the same work as Execute.
		/// </summary>
		public void ForceExecute()
		{
			Execute();
		}
	}

	public class SkinColorProvider
	{
		private UserLookAndFeel lookAndFeel;
		private static Color DefaultCommentColor { get { return Color.Green; } }
		private static Color DefaultKeywordColor { get { return Color.Blue; } }
		private static Color DefaultStringColor { get { return Color.Brown; } }
		private static Color DefaultDisabledColor { get { return Color.Gray; } }
		private static Color DefaultWindowTextColor { get { return Color.Black; } }

		/// <summary>
		/// Each public color maps a skin color id to the fallback used when no skin is available.
		/// </summary>
		public Color InformationColor { get { return GetColor(CommonSkins.SkinInformationColor, DefaultCommentColor); } }
		public Color QuestionColor { get { return GetColor(CommonSkins.SkinQuestionColor, DefaultKeywordColor); } }
		public Color TextColor { get { return GetColor(CommonColors.WindowText, DefaultWindowTextColor); } }
		public Color DisabledTextColor { get { return GetColor(CommonColors.DisabledText, DefaultDisabledColor); } }
		public Color WarningColor { get { return GetColor(CommonSkins.SkinWarningColor, DefaultStringColor); } }

		public SkinColorProvider(UserLookAndFeel lookAndFeel)
		{
			this.lookAndFeel = lookAndFeel;
		}
		Color GetColor(string id, Color defaultColor)
		{
			Skin skin = CommonSkins.GetSkin(lookAndFeel);
			// The fallback is used only when GetSkin returns null; otherwise the skin's value for
			// the id is returned.
			return skin == null ? defaultColor : skin.Colors[id];
		}
	}
}
