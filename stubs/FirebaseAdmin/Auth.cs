// Stands in for FirebaseAdmin.Auth. The site names this namespace only in a using directive and
// calls none of its members.
namespace FirebaseAdmin.Auth
{
    public sealed class FirebaseAuth
    {
        private FirebaseAuth()
        {
        }
    }
}
