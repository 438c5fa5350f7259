/*
 * Validates a QihuKeyword's name, PC link and price. The whole-object TryValidate calls the
 * per-property TryValidate for each in that order and appends only the failures. Each property
 * produces at most one result, because later checks within a property run only while no result
 * exists yet. A non-QihuKeyword object throws ArgumentException, and any other property passes the
 * per-property call unchecked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTRA.Report.Model.Validate
{
    class QihuKeywordValidator : VALNOTRAObjectBaseValidator
    {
        #region ISEMObjectValidation 成员

        /// <summary>
        /// The set of characters a keyword name may not contain. It is handed to
        /// CheckContainBadChar, and four more characters are tested separately in the name check.
        /// </summary>
        const string invalidCharacters = "、。•ˉˇ¨〃々—～‖…‘’“”〔〕〈〉《》「」『』〖〗【】±×÷∶∧∨∑∏∪∩∈∷√⊥∥∠⌒⊙∫∮≡≌≈∽∝≠≮≯≤≥∞∵∴♂♀°′″℃＄¤￠￡‰§№☆★○●◎◇◆□■△▲※→←↑↓〓ⅰⅱⅲⅳⅴⅵⅶⅷⅸⅹ⒈⒉⒊⒋⒌⒍⒎⒏⒐⒑⒒⒓⒔⒕⒖⒗⒘⒙⒚⒛⑴⑵⑶⑷⑸⑹⑺⑻⑼⑽⑾⑿⒀⒁⒂⒃⒄⒅⒆⒇①②③④⑤⑥⑦⑧⑨⑩㈠㈡㈢㈣㈤㈥㈦㈧㈨㈩ⅠⅡⅢⅣⅤⅥⅦⅧⅨⅩⅪⅫ！＂￥％＇（）＊：；＜＝＞？＠［＼］＾＿｀｛｜｝\"$()*：;<=>?@[\\]^_{|}ぁあぃいぅうぇえぉおかがきぎくぐけげこごさざしじすずせぜそぞただちぢっつづてでとどなにぬねのはばぱひびぴふぶぷへべぺほぼぽまみむめもゃやゅゆょよらりるれろゎわゐゑをんァアィイゥウェエォオカガキギクグケゲコゴサザシジスズセゼソゾタダチヂッツヅテデトドナニヌネノハバパヒビピフブプヘベペホボポマミムメモャヤュユョヨラリルレロヮワヰヱヲンヴヵヶΑΒΓΔΕΖΗΘΙΚΛΜΝΞΟΠΡΣΤΥΦΧΨΩ︵︶︹︺︿﹀︽︾﹁﹂﹃﹄\uE794\uE795︻︼︷︸︱\uE796︳︴АБВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯабвгдеёжзийклмнопрстуфхцчшщъыьэюя㊣℡㈱﹑﹔﹕﹖﹗﹙﹚﹛﹜﹝﹞﹡﹤﹥﹦﹨﹩﹪﹫";
        
        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, out List<VALNOTRAObjectValidationResult> results)
        {
            var keyword = valnotraObj as QihuKeyword;
            if (keyword == null) throw new System.ArgumentException("QihuKeyword is required.");

            results = new List<VALNOTRAObjectValidationResult>();

            var tempResult = new List<VALNOTRAObjectValidationResult>();

            //验证名称
            if (!TryValidate(valnotraObj, (int)QihuKeywordProperty.Name, keyword.Name, out tempResult))
            {
                // On success the per-property call leaves its out list null, so AddRange runs only
                // after a failure.
                results.AddRange(tempResult);
            }

            //验证PC的链接地址
            if (!TryValidate(valnotraObj, (int)QihuKeywordProperty.PcDestinationUrl, keyword.PcLinkUrl, out tempResult))
            {
                results.AddRange(tempResult);
            }

            //验证出价
            if (!TryValidate(valnotraObj, (int)QihuKeywordProperty.Price, keyword.Price, out tempResult))
            {
                results.AddRange(tempResult);
            }

            return results == null || results.Count == 0;
        }

        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out List<VALNOTRAObjectValidationResult> results)
        {
            var keyword = valnotraObj as QihuKeyword;
            if (keyword == null) throw new System.ArgumentException("QihuKeyword is required.");

            results = null;

            var property = (QihuKeywordProperty)propertyEnum;
            switch (property)
            {
                case QihuKeywordProperty.Name:
                    var name = propertyValue as string;
                    // This branch does not break, so each following check is guarded by results
                    // still being null. A null, empty or non-string value stops here with 59001.
                    if (string.IsNullOrEmpty(name))
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(keyword, QihuKeywordProperty.Name.ToString(), 59001)
                        };
                    }

                    // The length must lie between 1 and 40 as measured by
                    // CheckTextFieldLengthContainsCN; failing gives 59002.
                    if (results == null && !VALNOTRAObjectValidationUtility.CheckTextFieldLengthContainsCN(name, 1, 40))
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(keyword, QihuKeywordProperty.Name.ToString(), 59002)
                        };
                    }

                    if (results == null)
                    {
                        // CheckContainBadChar returning false counts as a failure. Backslash, ￣, !
                        // and the double quote are tested directly, and any hit gives 59004.
                        if (!VALNOTRAObjectValidationUtility.CheckContainBadChar(name, invalidCharacters) ||
                            name.Contains('\\') || name.Contains('￣') ||
                            name.Contains('!') || name.Contains('"'))
                        {
                            results = new List<VALNOTRAObjectValidationResult>(1)
                            {
                               new VALNOTRAObjectValidationResult(keyword, QihuKeywordProperty.Name.ToString(), 59004)
                            };
                        }
                    }
                    break;

                case QihuKeywordProperty.PcDestinationUrl:
                    var pcUrl = propertyValue as string;
                    // A null or empty PC link is accepted without checks, so a keyword may have no
                    // PC link.
                    if (!string.IsNullOrEmpty(pcUrl))
                    {
                        if (!VALNOTRAObjectValidationUtility.CheckTextFieldLength(pcUrl, 1024))
                        {
                            results = new List<VALNOTRAObjectValidationResult>(1)
                            {
                                new VALNOTRAObjectValidationResult(keyword, QihuKeywordProperty.PcDestinationUrl.ToString(), 59005)
                            };
                        }
                        // The format check runs only when the 1024 length check passed, so an
                        // over-long link reports 59005 alone.
                        if (results == null || results.Count == 0)
                        {
                            if (!VALNOTRAObjectValidationUtility.CheckDestinationUrl(pcUrl))
                            {
                                results = new List<VALNOTRAObjectValidationResult>(1)
                                {
                                    new VALNOTRAObjectValidationResult(keyword, QihuKeywordProperty.PcDestinationUrl.ToString(), 59006)
                                };
                            }
                        }
                    }
                    break;

                case QihuKeywordProperty.Price:
                    float price = 0f;
                    // Zero passes and is the only accepted value below 0.3. Negatives, a null or
                    // unparseable value, or a positive price outside 0.3 to 999.99 give 59003: 0.2
                    // and 1000 fail, while 0, 0.3 and 999.99 pass. As floats, 0.3f and 999.99f
                    // round to values that stay inside the double bounds.
                    if (propertyValue == null
                       || !float.TryParse(propertyValue.ToString(), out price)
                       || price < 0f
                       || (price > 0f && (price < 0.3 || price > 999.99)))
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(keyword, QihuKeywordProperty.Price.ToString(), 59003)
                        };
                    }
                    break;
                default:
                    break;
            }

            return results == null || results.Count == 0;
        }

        #endregion
    }
}
