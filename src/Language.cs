/*
    定数を予め宣言して置けるスクリプト
*/
public enum Language
    {
        /// <summary>
        /// Each member's integer value is its position, starting at 0 for jp.
        /// </summary>
        jp, //日本語
        en, //英語
        zhcn, //中国語（簡体
        zhtw, //中国語（繁体
        ko, //ハングル
        fr, //フランス語
        es, //スペイン語
        de, //ドイツ語
    }
