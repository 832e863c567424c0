/*
 * Tests whether a string looks like an email address: word parts, an @, then a dotted domain.
 */
using System.Text.RegularExpressions;

namespace MelteLix
{
    /// <summary>
    /// 邮箱格式检查
    /// </summary>
    public class PWD
    {
        public bool checkEmail(string email)
        {
            return Regex.IsMatch(email, @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
        }
    }
}
