/*
 * Turns a day into five host names, one for the given day (or today in UTC) and each of the four
 * before it, by hashing "d1" plus the date as yyyyMMdd with MD5 and mapping the first 12 hash
 * bytes to letters.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace cyberel
{
    class DomainGenerator
    {
        private static int dayCount = 5;
        private static int nameLength = 12;

        /// <summary>
        /// 备用线路域名：由今天和前几天的日期算出，每天更换，可提前得知。
        /// </summary>
        public static List<String> GenerateDomains(DateTime? day = null)
        {
            DateTime date = (day ?? DateTime.UtcNow).Date;
            List<String> domains = new List<String>();
            using (MD5 md5 = MD5.Create())
            {
                for (int i = 0; i < dayCount; i++)
                {
                    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes("d1" + date.AddDays(-i).ToString("yyyyMMdd")));
                    StringBuilder name = new StringBuilder();
                    for (int j = 0; j < nameLength; j++)
                    {
                        // Each byte modulo 26 picks a letter: byte 27 gives 27 % 26 = 1, which is
                        // 'b'.
                        name.Append((char)('a' + hash[j] % 26));
                    }
                    domains.Add(name + ".example");
                }
            }
            return domains;
        }
    }
}
