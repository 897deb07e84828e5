/*
 * Drives the running sign-up page over HTTP and checks what it stores by reading MariaDB directly.
 * xUnit shares one Site across the class, so the server starts once. Site launches start.sh and
 * waits for the page to answer. It kills the process tree when the tests end. Each test instance
 * draws its own user name, so registrations in different tests never meet. Post replays the page's
 * hidden fields so each postback carries the previous response's state, Filled chains the country
 * and state postbacks, and Stored reads the resulting rows back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MySqlConnector;
using Xunit;

// Starts the site with start.sh, as the README does, and stops it after the tests.
public class Site : IDisposable
{
    public const string Url = "http://127.0.0.1:8080/Visitor/Default.aspx";
    /// <summary>
    /// Four levels up from the test binary folder is the folder holding start.sh; tests also
    /// resolve saved images under src/Visitor from here.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly HttpClient Client = new HttpClient();
    /// <summary>
    /// Runs as a field initializer, so the script is already starting when the constructor begins
    /// polling.
    /// </summary>
    readonly Process process = Process.Start(new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = Root });

    public Site()
    {
        // 300 tries one second apart give the site about five minutes.
        for (int i = 0; i < 300; i++)
        {
            // Refused connections surface through .Result as AggregateException and just mean not
            // up yet; a non-success status also keeps waiting.
            try { if (Client.GetAsync(Url).Result.IsSuccessStatusCode) return; } catch (AggregateException) { }
            System.Threading.Thread.Sleep(1000);
        }
        throw new TimeoutException("the site did not start");
    }

    public void Dispose()
    {
        // true kills the whole tree, so processes the script spawned stop too.
        process.Kill(true);
    }
}

public class PageTests(Site site) : IClassFixture<Site>
{
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
    /// <summary>
    /// "t" plus 12 hex digits, new for every test because xUnit builds a fresh instance per test.
    /// </summary>
    readonly string user = "t" + Guid.NewGuid().ToString("N").Substring(0, 12);

    // Posts the page back as a browser does: its hidden fields, the given fields and an optional file.
    async Task<string> Post(string html, Dictionary<string, string> fields, byte[] file = null)
    {
        MultipartFormDataContent form = new MultipartFormDataContent();
        // Only hidden "__" fields found on the page are sent; a caller value such as __EVENTTARGET
        // replaces the page's value for that field.
        foreach (Match m in Regex.Matches(html, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            form.Add(new StringContent(fields.GetValueOrDefault(m.Groups[1].Value, m.Groups[2].Value)), m.Groups[1].Value);
        // "__" keys were already sent above, so they are skipped to avoid duplicates.
        foreach (KeyValuePair<string, string> f in fields.Where(f => !f.Key.StartsWith("__"))) form.Add(new StringContent(f.Value), f.Key);
        // The .jpg name is deliberate: the register test expects a .png path, so the extension
        // must come from the bytes.
        if (file != null) form.Add(new ByteArrayContent(file), "FileUpload1", "photo.jpg");
        return await (await site.Client.PostAsync(Site.Url, form)).Content.ReadAsStringAsync();
    }

    static string[] Options(string html, string list)
    {
        // The lazy match in Singleline mode stops at the first closing tag, taking just that list.
        string select = Regex.Match(html, "<select name=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value;
        return Regex.Matches(select, ">([^<]+)</option>").Select(m => m.Groups[1].Value).ToArray();
    }

    static string Tag(string html, string name) => Regex.Match(html, "<input[^>]*\"" + name + "\"[^>]*>").Value;

    // The page with India and Maharashtra chosen, and the form that registers user in Mumbai.
    async Task<(string, Dictionary<string, string>)> Filled()
    {
        string html = await site.Client.GetStringAsync(Site.Url);
        html = await Post(html, new() { ["__EVENTTARGET"] = "drpcountry", ["drpcountry"] = "1" });
        // drpcountry is sent again because list selections are not among the replayed hidden
        // fields.
        html = await Post(html, new() { ["__EVENTTARGET"] = "drpstate", ["drpcountry"] = "1", ["drpstate"] = "1" });
        return (html, new()
        {
            ["txtuname"] = user, ["txtpwd"] = "p", ["txtcnf"] = "p", ["txtemail"] = "a@b.in",
            ["txtans"] = "a", ["txtfname"] = "f", ["txtlname"] = "l", ["txtdate"] = "2001-02-03", ["radiogender"] = "Female", ["txtaddr"] = "a",
            ["drpcountry"] = "1", ["drpstate"] = "1", ["drpcity"] = "1", ["txtpin"] = "1", ["txtmob"] = "9876543210", ["CheckBox1"] = "on",
            ["txtreg"] = "Register",
        });
    }

    // The stored rows of user, one line each.
    string Stored()
    {
        using MySqlConnection con = new MySqlConnection("Server=127.0.0.1;Database=auditionbuilder;User ID=auditionbuilder;Password=auditionbuilder");
        con.Open();
        using MySqlCommand cmd = new MySqlCommand("SELECT GROUP_CONCAT(CONCAT_WS('|', user_role, dob, gender, city_name, profile_image) SEPARATOR '\n') FROM users WHERE user_name = @n", con);
        cmd.Parameters.AddWithValue("@n", user);
        // as string turns the DBNull of no rows into null.
        return cmd.ExecuteScalar() as string;
    }

    [Fact]
    public async Task Opening_fills_countries_and_leaves_state_and_city_placeholders()
    {
        string html = await site.Client.GetStringAsync(Site.Url);
        Assert.Equal(["Select Country", "India", "United States"], Options(html, "drpcountry"));
        Assert.Equal(["Select State", "Select City"], Options(html, "drpstate").Concat(Options(html, "drpcity")));
    }

    [Fact]
    public async Task Choosing_a_country_lists_its_states()
    {
        string html = await Post(await site.Client.GetStringAsync(Site.Url), new() { ["__EVENTTARGET"] = "drpcountry", ["drpcountry"] = "2" });
        Assert.Equal(["Select State", "California"], Options(html, "drpstate"));
    }

    [Fact]
    public async Task Choosing_a_state_lists_its_cities()
    {
        (string html, _) = await Filled();
        Assert.Equal(["Select City", "Mumbai", "Pune"], Options(html, "drpcity"));
    }

    [Fact]
    public async Task User_name_box_is_green_when_free_and_red_when_taken()
    {
        var (html, form) = await Filled();
        Dictionary<string, string> leave = new() { ["__EVENTTARGET"] = "txtuname", ["txtuname"] = user };
        // A postback raised by txtuname alone, with no Register, only checks the name.
        Assert.Contains("background-color:Green", Tag(await Post(html, leave), "txtuname"));
        // Registering takes the name, so the same check now comes back red.
        await Post(html, form, Png);
        Assert.Contains("background-color:Red", Tag(await Post(html, leave), "txtuname"));
    }

    [Fact]
    public async Task Register_saves_the_image_by_its_format_and_stores_a_talent()
    {
        var (html, form) = await Filled();
        Assert.Contains("You have Successfully Registered", await Post(html, form, Png));
        string[] row = Stored().Split('|');
        Assert.Equal(["Talent", "2001-02-03", "Female", "Mumbai"], row.Take(4));
        // 36 GUID characters precede the upload's base name, with the extension set to png.
        Assert.Matches("^\\.\\./images/user/[0-9a-f-]{36}photo\\.png$", row[4]);
        Assert.Equal(Png, File.ReadAllBytes(Path.Combine(Site.Root, "src/Visitor", row[4])));
    }

    [Fact]
    public async Task Register_refuses_placeholders_unticked_terms_non_images_and_taken_names()
    {
        var (html, form) = await Filled();
        // Each refused attempt changes one field of an otherwise valid form.
        Assert.Contains("Select Correct Country,State or City", await Post(html, new(form) { ["drpcity"] = "0" }, Png));
        Assert.Contains("Accept terms and condition", await Post(html, new(form.Where(f => f.Key != "CheckBox1")), Png));
        Assert.Contains("Select a valid image file", await Post(html, form, [1, 2, 3, 4, 5, 6, 7, 8]));
        Assert.Contains("Enter a valid date of birth", await Post(html, new(form) { ["txtdate"] = "31/12/2001" }, Png));
        // None of the four refused posts may leave a row.
        Assert.Null(Stored());
        await Post(html, form, Png);
        Assert.Contains("Username Already Exist", await Post(html, form, Png));
        // No newline means the second register added no second row.
        Assert.DoesNotContain("\n", Stored());
    }

    [Fact]
    public async Task Cancel_clears_text_boxes_and_terms_but_keeps_lists()
    {
        var (html, form) = await Filled();
        form["txtcan"] = "Cancel";
        // Removing txtreg leaves Cancel as the only button clicked.
        form.Remove("txtreg");
        html = await Post(html, form);
        // A cleared text box renders with no value attribute at all.
        Assert.DoesNotContain("value=", Tag(html, "txtuname") + Tag(html, "txtdate") + Tag(html, "txtmob"));
        Assert.DoesNotContain("checked", Tag(html, "CheckBox1"));
        Assert.Contains("selected=\"selected\" value=\"1\">Mumbai<", html);
    }
}
