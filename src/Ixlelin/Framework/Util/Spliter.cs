/*
 * Parses text of the form piece|piece|..., where each piece, base64-decoded first when
 * DecodeBase64 is set, is key=value, into a VContexts read through the indexer and Values.
 * Separators and DecodeBase64 are set before Split, and each Split rebuilds the values; any key
 * read before Split gives "". Example without decoding: 'a=1||b=x=y' gives a='1' and b='x=y', and
 * the empty piece is skipped.
 */
namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// Reads key=value pieces joined by a separator, such as the base64 pieces of a PK_DATA.
    /// </summary>
    public class Spliter
    {
        private string _Text;
        private char _Separator = '|';
        private char _Separatorb = '=';
        private bool _DecodeBase64 = false;
        private VContexts _Values = new VContexts();

        public Spliter(string cText)
        {
            // Null text is kept as "", so Split on it yields no values.
            _Text = cText ?? "";
        }

        public char Separator
        {
            get { return _Separator; }
            set { _Separator = value; }
        }

        public char Separatorb
        {
            get { return _Separatorb; }
            set { _Separatorb = value; }
        }

        public bool DecodeBase64
        {
            get { return _DecodeBase64; }
            set { _DecodeBase64 = value; }
        }

        internal VContexts Values
        {
            get { return _Values; }
        }

        public void Split()
        {
            _Values = new VContexts();
            foreach (string lcPiece in _Text.Split(_Separator))
            {
                if (lcPiece == "")
                {
                    continue;
                }
                // With DecodeBase64 set, a piece that is not valid base64 makes
                // Convert.FromBase64String throw FormatException out of Split.
                string lcPair = _DecodeBase64 ? ZZGeneral.Base64Decoder(lcPiece) : lcPiece;
                // Only the first Separatorb splits, so a value may contain it; a piece with no
                // Separatorb is dropped.
                int i = lcPair.IndexOf(_Separatorb);
                if (i >= 0)
                {
                    // A repeated key, compared ignoring case, keeps the later value.
                    _Values.setValue(lcPair.Substring(0, i), lcPair.Substring(i + 1));
                }
            }
        }

        public string this[string cKey]
        {
            get { return _Values.getValue(cKey); }
        }
    }
}
