/*
 * Runs xUnit checks of labEntities against the database named in configuration. Add saves each
 * user in its own context and returns the key the database generated. The tests then read, change
 * or delete those rows, mostly in new contexts, and Delete removes the rows they made at the end,
 * which is skipped when an assertion fails first.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.EntityClient;
using System.Linq;
using WpfApplication19;
using Xunit;

public class LabEntitiesTests
{
    /// <summary>
    /// Whole seconds, so comparing after a round trip does not hinge on how fractional seconds are
    /// stored.
    /// </summary>
    static readonly DateTime When = new DateTime(2026, 1, 2, 3, 4, 5);

    static int Add(string email, bool active = true)
    {
        using (var lab = new labEntities())
        {
            var added = user.Createuser(0);
            added.email = email;
            added.hashed_password = "hash";
            added.active = active;
            added.created_at = added.updated_at = When;
            lab.AddTousers(added);
            lab.SaveChanges();
            // The id passed to Createuser is only a placeholder; after SaveChanges the generated
            // key has been copied back into the entity.
            return added.id;
        }
    }

    static user Find(labEntities lab, int id) => lab.users.First(u => u.id == id);

    static void Delete(params int[] ids)
    {
        using (var lab = new labEntities())
        {
            // ToList materialises the matches before any are marked for deletion; ids with no row
            // simply match nothing.
            foreach (var found in lab.users.Where(u => ids.Contains(u.id)).ToList()) lab.DeleteObject(found);
            lab.SaveChanges();
        }
    }

    [Fact]
    public void EachConstructorOpensTheLabDatabase()
    {
        var id = Add("open@lab");
        var config = ConfigurationManager.ConnectionStrings["labEntities"].ConnectionString;
        // Covers the parameterless, connection-string and EntityConnection constructors, and each
        // context is disposed by the using.
        foreach (var lab in new[] { new labEntities(), new labEntities(config), new labEntities(new EntityConnection(config)) })
            using (lab) Assert.Contains(lab.users.ToList(), u => u.id == id);
        Delete(id);
    }

    [Fact]
    public void AddedUserIsSavedWithItsNewId()
    {
        var id = Add("add@lab");
        using (var lab = new labEntities())
        {
            var saved = Find(lab, id);
            Assert.Equal(new object[] { "add@lab", "hash", When, When, true },
                new object[] { saved.email, saved.hashed_password, saved.created_at, saved.updated_at, saved.active });
        }
        Delete(id);
    }

    [Fact]
    public void QueryFiltersSortsAndTakesTheFirst()
    {
        // With a null email and an inactive user among them, the first query excludes c and the
        // null row, so descending order gives b then a and First yields b.
        var ids = new[] { Add("b@lab"), Add("a@lab"), Add("c@lab", false), Add(null) };
        using (var lab = new labEntities())
        {
            Assert.Equal("b@lab", lab.users.Where(u => ids.Contains(u.id) && u.active == true && u.email != null)
                .OrderByDescending(u => u.email).First().email);
            // MySQL sorts NULL before other values in ascending order, so the null email comes
            // first.
            Assert.Equal(new[] { null, "a@lab", "b@lab", "c@lab" },
                lab.users.Where(u => ids.Contains(u.id)).OrderBy(u => u.email).Select(u => u.email).ToArray());
        }
        Delete(ids);
    }

    [Fact]
    public void ChangedUserIsWrittenBack()
    {
        var id = Add("change@lab");
        using (var lab = new labEntities())
        {
            var found = Find(lab, id);
            found.email = "changed@lab";
            // active is nullable, and the test expects a null to be written back and read as null.
            found.active = null;
            lab.SaveChanges();
        }
        using (var lab = new labEntities())
            Assert.Equal(new object[] { "changed@lab", null }, new object[] { Find(lab, id).email, Find(lab, id).active });
        Delete(id);
    }

    [Fact]
    public void DeletedUsersAreGone()
    {
        int first = Add("one@lab"), second = Add("two@lab");
        using (var lab = new labEntities())
        {
            // Deletes one user through the object set and the other through the context, so both
            // paths are exercised.
            lab.users.DeleteObject(Find(lab, first));
            lab.DeleteObject(Find(lab, second));
            lab.SaveChanges();
        }
        using (var lab = new labEntities())
            Assert.Empty(lab.users.Where(u => u.id == first || u.id == second).ToList());
    }

    [Fact]
    public void SavedKeyCannotChangeButSettingTheSameIdIsNoChange()
    {
        var id = Add("key@lab");
        using (var lab = new labEntities())
        {
            var found = Find(lab, id);
            // Setting the key to its current value leaves the entity Unchanged, while any
            // different value on a tracked entity throws.
            found.id = id;
            Assert.Equal(EntityState.Unchanged, found.EntityState);
            Assert.Throws<InvalidOperationException>(() => found.id = id + 1);
        }
        Delete(id);
    }
}
