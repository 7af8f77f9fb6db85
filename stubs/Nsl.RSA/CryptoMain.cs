// Stand-in for the Nsl.RSA library, which no registry serves. It holds one RSA key pair
// and really encrypts: the text's UTF-8 bytes in OAEP blocks under that key, Base64 out.
// The service and its clients share the key by using this same class.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Nsl.Security.Cryptography;

namespace Nsl.RSA
{
    public class CryptoMain
    {
        public string Encryption(string PlainText)
        {
            return Convert.ToBase64String(RsaBlocks.Transform(Encoding.UTF8.GetBytes(PlainText), true));
        }

        public string Decryption(string CipherText)
        {
            return Encoding.UTF8.GetString(RsaBlocks.Transform(Convert.FromBase64String(CipherText), false));
        }
    }
}

namespace Nsl.Security.Cryptography
{
    public static class RsaBlocks
    {
        private const string KeyPair = "<RSAKeyValue><Modulus>vPClCt0hS81CtAUFxTn/0URqP/7AyoQ2xH8r/9JhsFzfC+zlqEih0qNc2ABtrmLTvxT3WqVNM6LMnq5qSMrCkAAFaOdPk8oNjVCOWCHXYveb071TrxHv/ikwg8KIdVqFF54lVOFMd9M80nKqq8RdX2x+m5+WBsKNrTvUx0U1mQkYk97guHrtBUz7kPzR6H1L3ljJJRDd0vZG3u/IQwGNmO3oFBFVKj87Owk8rzNqn+5ArbmxPgPihXK7VOgFqJLqYAXXZu1rkBaEta/ERkmIyG+O9BMMreHToyD9GhqiNz0hBwdCU5z1RHen2EHe5oEo16fRVQrt5WsJQEZJ6wwPsw==</Modulus><Exponent>AQAB</Exponent><P>7TGtIUmuXXajXs63L28zviBd83DlQeq5P+G6lf2CZd/aWbgwQST1AcG3wXf2wFAxxNwYATyhpghM1S5wDAdTIiyLJJCeryQZlCILr5YcsZpF3DZ/WCrfzaOMeH7Foy85GIgaU2QJq6cmk0xzKStkVj0I40K99AoEF8psrktk07s=</P><Q>y+uOoeBaNL44s+d8pIU08QkTDlgK47RBYAGu6hnzp8j/3q9sIHMTVjibljzK7cVj/+fmwdUNC4a81NhZJP8mrpMRVqkw9/QjKJHz0oNd/R/+I2LgHzSBNgpIv80CakLVzorXjhGMPFqIZdYJU7T+YwezuFT/PvfptVQvl2kUKGk=</Q><DP>WHnVOLuBPP/KBM1a62ixhlQQd4Q/IA1sOHX84YIEp/eOPTVFWqdsdNFLt/EFq8q+Jc5rbdqt+X7TGhoOVY5N5ktzQ5pmdrIikGz6qu51mZIQSQpTChJEFTLSbQfstOgihhIOr9h6+vqImx1DP7Id5UUzEYKN1H//8tfhHkqlO40=</DP><DQ>nd3OniNBsnNREnWzWOqHAdM0nXYrd/ykX97tuu48YziIXa0Q2E4+OhG44aZOs6SMtiCh1I1LfBDjPyP+X1XobF4Onjh9YHfwgAf96osoyD1sUZjKSV4sadmsWFAt/nWfcDasiZ+sIU01KyF4NwV3qtLbn2it8eGbXHXAIkeHA4E=</DQ><InverseQ>I/uhZR7/GymboKTcqTCF9WM7rUacdOzIxhedRImdjVN4Xjs+HLMCg0F2OvxpKYLYWYoGagokRzpnoaPzRlz5ZLpvbQGy5N1JmgWWOB+uNK4tLTRPOfMlFYwIsagzAlrmo9Y4++UFBmr69ejQ+1HLrzGvtwpK8ARfUm9DYlp+cP8=</InverseQ><D>Em1mrg+8IsWoXEtjG9sYxq26rnbSZyNhqLoog0EJvbwzwC4rhfAI4bTaJh0AlYdWVJF0ayxVF79TNU9t1p9Ok4x/pT1uJvayv1Ycfp7/qqDbW1mLSGIM+0fEJLhRO8oyJzK0PGTkODRA1IZSJqzhAyC0m8lYRgeCmY3iJknrPNDEcEXfaO22oBQVudpBiSUw1XoHmRt91mAUZ1Kvm5j1nOd79Ot2eAu6EAJ4Ny7m7xf12elyjPNax6WesPT+fbgfUORbFPFiyzemiKJKtKO7Y7IUP1860CxtsTm3E6e9PRqm6gCNxonUiBoaOWiWCLe+NQuTXbJaPbwQpHiNrvma6Q==</D></RSAKeyValue>";

        public static byte[] Transform(byte[] Data, bool Encrypt)
        {
            using (System.Security.Cryptography.RSA objRsa = System.Security.Cryptography.RSA.Create())
            using (MemoryStream objOut = new MemoryStream())
            {
                objRsa.FromXmlString(KeyPair);
                int BlockSize = Encrypt ? objRsa.KeySize / 8 - 42 : objRsa.KeySize / 8;
                for (int Offset = 0; Offset < Data.Length; Offset += BlockSize)
                {
                    byte[] Block = new byte[Math.Min(BlockSize, Data.Length - Offset)];
                    Array.Copy(Data, Offset, Block, 0, Block.Length);
                    byte[] Result = Encrypt ? objRsa.Encrypt(Block, RSAEncryptionPadding.OaepSHA1) : objRsa.Decrypt(Block, RSAEncryptionPadding.OaepSHA1);
                    objOut.Write(Result, 0, Result.Length);
                }
                return objOut.ToArray();
            }
        }
    }
}
