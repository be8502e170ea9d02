/*
 * Builds two HR insurance reports as DataTables by assembling SQL text from decoded fixed
 * fragments and the caller's filters, then running it through DataSource.Query. Both public
 * methods follow the same order: start from a fixed base query, add an optional condition for each
 * of department, post and business, then add a date condition built from Year and Month, and
 * query. Filter values pass through ToSqlNumber before being joined in, and Year and Month are
 * used only after integer conversion. The two methods differ only in their base query and in the
 * trailing text of the date condition.
 */
using System;
using System.Data;
using COSystemLib.Base;
using COSystemLib;


namespace ReportManagerLib
{
    /// <summary>
    /// Holds no state of its own; each call builds a fresh query string and a fresh DataTable, so
    /// calls do not affect one another.
    /// </summary>
    public class HrReport : BusinessBase
    {    

        /// <summary>
        /// 用户保险(增员)
        /// </summary>
        public DataTable getUserInsuranceAddReport(string Year, string Month, string departmentId, string post, string business)
        {
            // The base query text is decoded on every call, and every later step only appends to
            // this string, so the fragments below must fit onto its end.
            string sql = TextCodec.DecodeBase64Text("UwBlAGwAZQBjAHQAIABBAC4AVQBzAGUAcgBOAGEAbQBlACwAIAAKAFMAdQBiAHMAdAByAGkAbgBnACgAQQAuAFAAbwBzAHQAVABpAHQAbABlACwAMQAsADEAKQBhAHMAIABQADEALAAKAFMAdQBiAHMAdAByAGkAbgBnACgAQQAuAFAAbwBzAHQAVABpAHQAbABlACwAMgAsADEAKQBhAHMAIABQADIALAAgAAoAUwB1AGIAcwB0AHIAaQBuAGcAKABBAC4AUABvAHMAdABUAGkAdABsAGUALAAzACwAMQApAGEAcwAgAFAAMwAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADQALAAxACkAYQBzACAAUAA0ACwAIAAKAFMAdQBiAHMAdAByAGkAbgBnACgAQQAuAFAAbwBzAHQAVABpAHQAbABlACwANQAsADEAKQBhAHMAIABQADUALAAgAAoAUwB1AGIAcwB0AHIAaQBuAGcAKABBAC4AUABvAHMAdABUAGkAdABsAGUALAA2ACwAMQApAGEAcwAgAFAANgAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADcALAAxACkAYQBzACAAUAA3ACwAIAAKAFMAdQBiAHMAdAByAGkAbgBnACgAQQAuAFAAbwBzAHQAVABpAHQAbABlACwAOAAsADEAKQBhAHMAIABQADgALAAgAAoAUwB1AGIAcwB0AHIAaQBuAGcAKABBAC4AUABvAHMAdABUAGkAdABsAGUALAA5ACwAMQApAGEAcwAgAFAAOQAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEAMAAsADEAKQBhAHMAIABQADEAMAAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEAMQAsADEAKQBhAHMAIABQADEAMQAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEAMgAsADEAKQBhAHMAIABQADEAMgAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEAMwAsADEAKQBhAHMAIABQADEAMwAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEANAAsADEAKQBhAHMAIABQADEANAAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEANQAsADEAKQBhAHMAIABQADEANQAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEANgAsADEAKQBhAHMAIABQADEANgAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEANwAsADEAKQBhAHMAIABQADEANwAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEAOAAsADEAKQBhAHMAIABQADEAOAAsACAACgBDAG8AbgB2AGUAcgB0ACgAdgBhAHIAYwBoAGEAcgAoADQAKQAsAFkAZQBhAHIAKABDAC4AQgBlAGcAaQBuAEQAYQB0AGUAKQApACAAYQBzACAAWQBlAGEAcgBEAGEAdABlACwAIAAKAEMAbwBuAHYAZQByAHQAKAB2AGEAcgBjAGgAYQByACgAMgApACwATQBvAG4AdABoACgAQwAuAEIAZQBnAGkAbgBEAGEAdABlACkAKQAgAGEAcwAgAE0AbwBuAHQAaABEAGEAdABlACwAIAAKAGQALgBwAGEAcgBhAG0AVgBhAGwAdQBlAE4AYQBtAGUAIABhAHMAIAByAGUAcwBpAGQAZQBuAGMAZQBUAHkAcABlACAACgBGAHIAbwBtACAAUwB5AHMAdABlAG0AXwBVAHMAZQByAHMAIABBACAAIAAKAEwAZQBmAHQAIABKAG8AaQBuACAASABSAF8ASQBuAHMAdQByAGEAbgBjAGUAIABCACAATwBuACAAQQAuAFUAcwBlAHIASQBEAD0AQgAuAFUAcwBlAHIASQBEACAAQQBuAGQAIABCAC4ASQBuAHMAdQByAGEAbgBjAGUAVAB5AHAAZQA9ACcAMQAnACAAQQBuAGQAIABCAC4ASQBuAHMAdQByAGEAbgBjAGUASQBuAGYAbwA9ACcAMQAnACAACgBMAGUAZgB0ACAASgBvAGkAbgAgAEgAUgBfAEMAbwBuAHQAcgBhAGMAdAAgAEMAIABPAG4AIABBAC4AVQBzAGUAcgBJAEQAPQBDAC4AVQBzAGUAcgBJAEQAIABBAG4AZAAgAEMALgBTAHQAYQB0AHUAcwA9ACcAMQAnACAACgBsAGUAZgB0ACAAagBvAGkAbgAgAHMAeQBzAHQAZQBtAF8AcABhAHIAYQBtAFYAYQBsAHUAZQAgAEQAIABvAG4AIABhAC4AcgBlAHMAaQBkAGUAbgBjAGUAVAB5AHAAZQAgAD0AIABEAC4AcABhAHIAYQBtAFYAYQBsAHUAZQAgAGEAbgBkACAARAAuAHAAYQByAGEAbQBUAHkAcABlAEkAZAA9ACcAMQAwADQAMAAwADUAMAA0ACcAIAAgAAoAVwBoAGUAcgBlACAACgBzAHUAYgBzAHQAcgBpAG4AZwAoACcALAAnACsAQQAuAEEAcwBzAHUAcgBhAG4AYwBlAEkAbgBmAG8AKwAnACwAJwAsADEALAAzACkAPQAnACwAMQAsACcAIABBAG4AZAAgAEEALgBJAHMARABpAGYAZgBpAGMAdQBsAHQAeQAgAEkAbgAgACgAMQAsADIAKQAgAAoAQQBuAGQAIABCAC4ASQBEACAASQBzACAATgB1AGwAbAAgACAACgA=");
            // departmentId, post and business must be non-null, because Equals is called on each
            // of them; a value equal to the decoded marker leaves that filter out entirely.
            if (!departmentId.Equals(TextCodec.DecodeBase64Text("MAA=")))
            {
                // The filter value never goes in raw: ToSqlNumber turns it into a parsed whole
                // number or NULL, so "5" joins as 5 and "abc" as NULL.
                sql = sql + TextCodec.DecodeBase64Text("IABhAG4AZAAgAGEALgBkAGUAcABhAHIAdABtAGUAbgB0AEkAZAA9AA==") + ToSqlNumber(departmentId);
            }
            // Same pattern as the department filter; the three optional conditions are appended in
            // a fixed order, and each one starts right after the previous number, relying on the
            // separator ToSqlNumber adds.
            if (!post.Equals(TextCodec.DecodeBase64Text("MAA=")))
            {
                sql = sql + TextCodec.DecodeBase64Text("IABhAG4AZAAgAGEALgBwAG8AcwB0AD0A") + ToSqlNumber(post);
            }
            if (!business.Equals(TextCodec.DecodeBase64Text("MAA=")))
            {
                sql = sql + TextCodec.DecodeBase64Text("IABhAG4AZAAgAGEALgBiAHUAcwBpAG4AZQBzAHMAPQA=") + ToSqlNumber(business);
            }
            // Month is converted with PublicFuction.CStrToInt and compared to 12 to choose between
            // two shapes of the date condition, because the general branch inserts Month + 1,
            // which for 12 would give 13.
            if (PublicFuction.CStrToInt(Month) == 12)
            {
                // For Month 12 the year is advanced instead: with Year "9" this inserts 10, and
                // the month part comes from the fixed text that follows.
                sql = sql + TextCodec.DecodeBase64Text("QQBuAGQAIABEAEEAVABFAEQASQBGAEYAKABkAGEAeQAsACcA") + (PublicFuction.CStrToInt(Year) + 1).ToString()
                    + TextCodec.DecodeBase64Text("LQAwADEALQAwADEAJwAsAEMALgBFAG4AZABEAGEAdABlACkAIAA8ADAAIAAKAA==");
            }
            else
            {
                // For any other month the converted year goes in unchanged and the month goes in
                // as Month + 1, joined by a fixed decoded piece; for Month "5" the inserted
                // numbers are Year and 6, both integers from CStrToInt rather than raw text.
                sql = sql + TextCodec.DecodeBase64Text("QQBuAGQAIABEAEEAVABFAEQASQBGAEYAKABkAGEAeQAsACcA") + PublicFuction.CStrToInt(Year).ToString()
                    + TextCodec.DecodeBase64Text("LQA=") + (PublicFuction.CStrToInt(Month) + 1).ToString()
                    + TextCodec.DecodeBase64Text("LQAwADEAJwAsAEMALgBFAG4AZABEAGEAdABlACkAIAA8ADAAIAAKAA==");
            }
            // A new table is made per call and handed to DataSource.Query with the built text and
            // a null second argument; whatever rows that call places in it form the result.
            DataTable dt = new DataTable();
            DataSource.Query(sql, null, dt);
            return dt;
        }
        /// <summary>
        /// 用户保险(减员)
        /// </summary>
        public DataTable getUserInsuranceAbateReport(string Year, string Month, string departmentId, string post, string business)
        {
            // Same assembly as the add report above, but with its own base query; the filter and
            // date steps that follow are built the same way.
            string sql = TextCodec.DecodeBase64Text("UwBlAGwAZQBjAHQAIABBAC4AVQBzAGUAcgBOAGEAbQBlACwAIAAKAFMAdQBiAHMAdAByAGkAbgBnACgAQQAuAFAAbwBzAHQAVABpAHQAbABlACwAMQAsADEAKQBhAHMAIABQADEALAAKAFMAdQBiAHMAdAByAGkAbgBnACgAQQAuAFAAbwBzAHQAVABpAHQAbABlACwAMgAsADEAKQBhAHMAIABQADIALAAgAAoAUwB1AGIAcwB0AHIAaQBuAGcAKABBAC4AUABvAHMAdABUAGkAdABsAGUALAAzACwAMQApAGEAcwAgAFAAMwAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADQALAAxACkAYQBzACAAUAA0ACwAIAAKAFMAdQBiAHMAdAByAGkAbgBnACgAQQAuAFAAbwBzAHQAVABpAHQAbABlACwANQAsADEAKQBhAHMAIABQADUALAAgAAoAUwB1AGIAcwB0AHIAaQBuAGcAKABBAC4AUABvAHMAdABUAGkAdABsAGUALAA2ACwAMQApAGEAcwAgAFAANgAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADcALAAxACkAYQBzACAAUAA3ACwAIAAKAFMAdQBiAHMAdAByAGkAbgBnACgAQQAuAFAAbwBzAHQAVABpAHQAbABlACwAOAAsADEAKQBhAHMAIABQADgALAAgAAoAUwB1AGIAcwB0AHIAaQBuAGcAKABBAC4AUABvAHMAdABUAGkAdABsAGUALAA5ACwAMQApAGEAcwAgAFAAOQAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEAMAAsADEAKQBhAHMAIABQADEAMAAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEAMQAsADEAKQBhAHMAIABQADEAMQAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEAMgAsADEAKQBhAHMAIABQADEAMgAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEAMwAsADEAKQBhAHMAIABQADEAMwAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEANAAsADEAKQBhAHMAIABQADEANAAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEANQAsADEAKQBhAHMAIABQADEANQAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEANgAsADEAKQBhAHMAIABQADEANgAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEANwAsADEAKQBhAHMAIABQADEANwAsACAACgBTAHUAYgBzAHQAcgBpAG4AZwAoAEEALgBQAG8AcwB0AFQAaQB0AGwAZQAsADEAOAAsADEAKQBhAHMAIABQADEAOAAsACAACgBDAG8AbgB2AGUAcgB0ACgAdgBhAHIAYwBoAGEAcgAoADQAKQAsAFkAZQBhAHIAKABGAC4ARgBvAHIAYwBlAEQAYQB0AGUAKQApACAAYQBzACAAWQBlAGEAcgBEAGEAdABlACwAIAAKAEMAbwBuAHYAZQByAHQAKAB2AGEAcgBjAGgAYQByACgAMgApACwATQBvAG4AdABoACgARgAuAEYAbwByAGMAZQBEAGEAdABlACkAKQAgAGEAcwAgAE0AbwBuAHQAaABEAGEAdABlACwAIAAKAGQALgBwAGEAcgBhAG0AVgBhAGwAdQBlAE4AYQBtAGUAIABhAHMAIAByAGUAcwBpAGQAZQBuAGMAZQBUAHkAcABlACwAIAAKAEUALgBEAGUAcABhAHIAdABtAGUAbgB0AE4AYQBtAGUAIABBAHMAIABEAGUAcABhAHIAdABtAGUAbgB0AE4AYQBtAGUALABGAC4ATwB0AGgAZQByAEkAbgBmAG8AIAAgAAoARgByAG8AbQAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBzACAAQQAgACAACgBMAGUAZgB0ACAASgBvAGkAbgAgAEgAUgBfAEkAbgBzAHUAcgBhAG4AYwBlACAAQgAgAE8AbgAgAEEALgBVAHMAZQByAEkARAA9AEIALgBVAHMAZQByAEkARAAgAEEAbgBkACAAQgAuAEkAbgBzAHUAcgBhAG4AYwBlAFQAeQBwAGUAPQAnADEAJwAgAEEAbgBkACAAQgAuAEkAbgBzAHUAcgBhAG4AYwBlAEkAbgBmAG8AIABpAG4AIAAoACcAMgAnACwAJwAzACcALAAnADQAJwApACAACgBMAGUAZgB0ACAASgBvAGkAbgAgAEgAUgBfAEMAbwBuAHQAcgBhAGMAdAAgAEMAIABPAG4AIABBAC4AVQBzAGUAcgBJAEQAPQBDAC4AVQBzAGUAcgBJAEQAIABBAG4AZAAgAEMALgBTAHQAYQB0AHUAcwA9ACcAMwAnACAACgBsAGUAZgB0ACAAagBvAGkAbgAgAHMAeQBzAHQAZQBtAF8AcABhAHIAYQBtAFYAYQBsAHUAZQAgAEQAIABvAG4AIABhAC4AcgBlAHMAaQBkAGUAbgBjAGUAVAB5AHAAZQAgAD0AIABEAC4AcABhAHIAYQBtAFYAYQBsAHUAZQAgAGEAbgBkACAARAAuAHAAYQByAGEAbQBUAHkAcABlAEkAZAA9ACcAMQAwADQAMAAwADUAMAA0ACcAIAAgAAoATABlAGYAdAAgAEoAbwBpAG4AIABTAHkAcwB0AGUAbQBfAEQAZQBwAGEAcgB0AG0AZQBuAHQAIABFACAAbwBuACAAQQAuAEQAZQBwAGEAcgB0AG0AZQBuAHQASQBEAD0ARQAuAEQAZQBwAGEAcgB0AG0AZQBuAHQASQBEACAAIAAKAEwAZQBmAHQAIABKAG8AaQBuACAASAByAF8AQwBoAGEAbgBnAGUARABlAHQAYQBpAGwAIABGACAATwBuACAAQQAuAFUAcwBlAHIASQBEAD0ARgAuAFUAcwBlAHIASQBEACAAQQBuAGQAIABGAC4AVAB5AHAAZQBJAEQAPQA0ACAAVwBoAGUAcgBlACAACgBzAHUAYgBzAHQAcgBpAG4AZwAoACcALAAnACsAQQAuAEEAcwBzAHUAcgBhAG4AYwBlAEkAbgBmAG8AKwAnACwAJwAsADEALAAzACkAPQAnACwAMQAsACcAIABBAG4AZAAgAEEALgBJAHMARABpAGYAZgBpAGMAdQBsAHQAeQAgAEkAbgAgACgAMwApACAACgBBAG4AZAAgAEIALgBJAEQAIABJAHMAIABOAHUAbABsACAAIAAKAA==");
            // As in the other report, a value equal to the decoded marker means no filter on that
            // column; any other value is appended as a number or NULL.
            if (!departmentId.Equals(TextCodec.DecodeBase64Text("MAA=")))
            {
                sql = sql + TextCodec.DecodeBase64Text("IABhAG4AZAAgAGEALgBkAGUAcABhAHIAdABtAGUAbgB0AEkAZAA9AA==") + ToSqlNumber(departmentId);
            }
            if (!post.Equals(TextCodec.DecodeBase64Text("MAA=")))
            {
                sql = sql + TextCodec.DecodeBase64Text("IABhAG4AZAAgAGEALgBwAG8AcwB0AD0A") + ToSqlNumber(post);
            }
            if (!business.Equals(TextCodec.DecodeBase64Text("MAA=")))
            {
                sql = sql + TextCodec.DecodeBase64Text("IABhAG4AZAAgAGEALgBiAHUAcwBpAG4AZQBzAHMAPQA=") + ToSqlNumber(business);
            }
            // The Month 12 split matches the other report: Month 12 advances the year by one, and
            // other months insert Month + 1.
            if (PublicFuction.CStrToInt(Month) == 12)
            {
                // Only the trailing fixed text differs from the other report's Month 12 branch;
                // the year arithmetic is the same, so Year 9 gives 10.
                sql = sql + TextCodec.DecodeBase64Text("QQBuAGQAIABEAEEAVABFAEQASQBGAEYAKABkAGEAeQAsACcA") + (PublicFuction.CStrToInt(Year) + 1).ToString()
                    + TextCodec.DecodeBase64Text("LQAwADEALQAwADEAJwAsAEYALgBGAG8AcgBjAGUARABhAHQAZQApACAAPAAwACAACgA=");
            }
            else
            {
                sql = sql + TextCodec.DecodeBase64Text("QQBuAGQAIABEAEEAVABFAEQASQBGAEYAKABkAGEAeQAsACcA") + PublicFuction.CStrToInt(Year).ToString()
                    + TextCodec.DecodeBase64Text("LQA=") + (PublicFuction.CStrToInt(Month) + 1).ToString()
                    + TextCodec.DecodeBase64Text("LQAwADEAJwAsAEYALgBGAG8AcgBjAGUARABhAHQAZQApACAAPAAwACAACgA=");
            }
            // Result handling matches the other report: a fresh table per call, passed to
            // DataSource.Query and returned.
            DataTable dt = new DataTable();
            DataSource.Query(sql, null, dt);
            return dt;
        }

        /// <summary>
        /// Turns a caller's filter value into text for the query. Only a parsed whole number or the
        /// literal NULL ever reaches the SQL, so no raw input is pasted in. A space follows it, so
        /// that the condition added after it stays apart. Example: "12" gives "12 ", " 7" gives
        /// "7 " (surrounding spaces are accepted), and "12a" or an empty string gives "NULL ".
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            // Holds the parsed value; TryParse leaves it at zero when parsing fails, but in that
            // case it is not used.
            long number;
            // long.TryParse with default settings accepts an optional leading sign, so "-3" gives
            // "-3". A value beyond the range of long, such as twenty digits, fails and yields
            // NULL, and so does a null input.
            return (long.TryParse(value, out number) ? number.ToString() : "NULL") + TextCodec.DecodeBase64Text("IAA=");
        }
    }
}
