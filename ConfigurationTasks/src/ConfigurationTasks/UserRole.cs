/*
 * Declares three user roles: User is fixed at 0, and Tenant and ServiceProvider follow as 1 and 2.
 */
namespace ConfigurationTasks 
{
    public enum UserRole
    {
        User = 0, Tenant, ServiceProvider
    }
}
