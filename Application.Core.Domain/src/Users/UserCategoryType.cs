/*
 * User categories 0 to 3. NoDisarm's description is ArmingOnly, and Administrator's is Admin.
 */
using System.ComponentModel;
namespace Application.Core.Domain.Users
{
    public enum UserCategoryType
    {
        [Description("RegularUser")]
        Regular = 0,
        [Description("Admin")]
        Administrator = 1,
        [Description("ArmingOnly")]
        NoDisarm = 2,
        [Description("Installer")]
        Installer = 3
    }
}
