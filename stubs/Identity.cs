// Stand-in for ASP.NET Identity (Microsoft.AspNet.Identity, .Owin, .EntityFramework; not served
// here): just the types that Models/IdentityModels.cs and SanPhamController's usings name.
using System.Data.Entity;

namespace Microsoft.AspNet.Identity
{
}

namespace Microsoft.AspNet.Identity.Owin
{
}

namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUser
    {
    }

    public class IdentityDbContext<TUser> : DbContext where TUser : IdentityUser
    {
        public IdentityDbContext(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
        }
    }
}
