using System;
using System.Linq;
using WpfApplication19;

// Adds a user for each e-mail address given, then lists every user in the lab database.
class Program
{
    static void Main(string[] args)
    {
        using (var lab = new labEntities())
        {
            foreach (var email in args)
            {
                var added = user.Createuser(0);
                added.email = email;
                added.active = true;
                added.created_at = added.updated_at = DateTime.Now;
                lab.AddTousers(added);
            }
            lab.SaveChanges();
            foreach (var user in lab.users.OrderBy(u => u.id))
                Console.WriteLine($"{user.id}\t{user.email}\t{user.active}\t{user.created_at}");
        }
    }
}
