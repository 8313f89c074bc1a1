/*
 * Defines a plain account-group record and a result wrapper that pairs a list of these records
 * with a success flag, a message, error text and a total count.
 */
using System.Collections.Generic;

namespace Mivenia.Mobil
{
    public class AccountGroup
    {
        public int RecId { get; set; }
        public int CompanyId { get; set; }
        public string GroupName { get; set; }
    }

    public class AccountGroupListResult
    {
        /// <summary>
        /// If totalCount is omitted it is 0, and it is never checked against Data.Count; data is
        /// kept as the same reference, including null.
        /// </summary>
        public AccountGroupListResult(bool isSuccess, string message, string errorMessage, List<AccountGroup> data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public List<AccountGroup> Data { get; set; }
        public int TotalCount { get; set; }
    }
}
