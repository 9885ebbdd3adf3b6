/*
 * Fills the title, subtitle and message of the screen shown after the first levels with Portuguese
 * text when the device language is Portuguese. For any other language the three Text fields keep
 * whatever the scene gave them.
 */
using UnityEngine;
using UnityEngine.UI;
using Models;

namespace Controllers
{
	public class FinalGameUIController : MonoBehaviour
	{
		public Text textTitle;
		public Text textSubtitle;
		public Text textMessage;

		private void Start()
		{
			if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Portuguese)
			{
				this.textTitle.text = "Parabéns";
				this.textSubtitle.text = "Você finalizou os primeiros niveis";
				// The message is three paragraphs separated by newlines, with an empty line before
				// the closing sentence.
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append("Parabéns por ter finalizado estes níveis básicos, isso significa que já está pronto(a) para enfrentar os novos níveis, com um novo cenário, novos itens, elementos e estratégias.\n");
				sb.Append("Enquanto preparamos tudo para este lançamento, continue aperfeiçoando suas jogadas, tente pegar a estrela amarela ou azul, você pode não ter esta chance após o lançamento dos novos níveis.\n");
				sb.Append("\n");
				sb.Append("Nos vemos em breve.");
				this.textMessage.text = sb.ToString();
			}
		}
	}
}
