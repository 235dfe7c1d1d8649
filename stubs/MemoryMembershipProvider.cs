// Stand-in for ASP.NET's default membership provider (SQL Server can't be had here): users kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;

namespace Stubs
{
    /// <summary>
    /// Stand-in for ASP.NET's default membership provider, which needs SQL Server: a plain
    /// MembershipProvider that keeps its users in memory, with the members that are called
    /// (CreateUser, GetUser, GetAllUsers). The others are not supported.
    /// </summary>
    public class MemoryMembershipProvider : MembershipProvider
    {
        #region Private Fields

        private Dictionary<string, MembershipUser> _users = new Dictionary<string, MembershipUser>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Called Members

        /// <summary>
        /// Here the password is neither checked nor kept. SqlMembershipProvider, by contrast,
        /// enforces its password rules and stores the password.
        /// </summary>
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            if (_users.ContainsKey(username))
            {
                status = MembershipCreateStatus.DuplicateUserName;
                return null;
            }

            DateTime now = DateTime.Now;
            MembershipUser user = new MembershipUser(Name, username, providerUserKey ?? Guid.NewGuid(), email, passwordQuestion, null, isApproved, false, now, now, now, now, DateTime.MinValue);
            _users.Add(username, user);
            status = MembershipCreateStatus.Success;
            return user;
        }

        /// <summary>
        /// The userIsOnline flag is ignored here. The real provider updates the user's last
        /// activity date when it is true.
        /// </summary>
        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            MembershipUser user;
            _users.TryGetValue(username, out user);
            return user;
        }

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            MembershipUserCollection users = new MembershipUserCollection();
            foreach (MembershipUser user in _users.Values.Skip(pageIndex * pageSize).Take(pageSize))
                users.Add(user);
            totalRecords = _users.Count;
            return users;
        }

        #endregion

        #region Not Supported

        /// <summary>
        /// The setter drops the value, so the application name stays "/". The real provider keeps
        /// the name it is given.
        /// </summary>
        public override string ApplicationName { get { return "/"; } set { } }
        public override bool EnablePasswordReset { get { return false; } }
        public override bool EnablePasswordRetrieval { get { return false; } }
        public override int MaxInvalidPasswordAttempts { get { return 0; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }
        public override int MinRequiredPasswordLength { get { return 0; } }
        public override int PasswordAttemptWindow { get { return 0; } }
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Clear; } }
        public override string PasswordStrengthRegularExpression { get { return string.Empty; } }
        public override bool RequiresQuestionAndAnswer { get { return false; } }
        public override bool RequiresUniqueEmail { get { return false; } }

        public override bool ChangePassword(string username, string oldPassword, string newPassword) { throw new NotSupportedException(); }
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
        public override bool DeleteUser(string username, bool deleteAllRelatedData) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }
        public override string GetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) { throw new NotSupportedException(); }
        public override string GetUserNameByEmail(string email) { throw new NotSupportedException(); }
        public override string ResetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override bool UnlockUser(string userName) { throw new NotSupportedException(); }
        public override void UpdateUser(MembershipUser user) { throw new NotSupportedException(); }
        /// <summary>
        /// Here this throws NotSupportedException. SqlMembershipProvider checks the password
        /// against the stored one.
        /// </summary>
        public override bool ValidateUser(string username, string password) { throw new NotSupportedException(); }

        #endregion
    }
}
