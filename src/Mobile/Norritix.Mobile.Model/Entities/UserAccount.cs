/*
 * User account entity with no members, passed through the account calls.
 */
namespace Norritix.Mobile.Model.Entities
{
    public class UserAccount
    {
    }
}
