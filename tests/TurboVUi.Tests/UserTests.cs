/*
 * Checks how users are identified and printed. UserHash keys users by kind and id, with client
 * users matched by name when they have one and by id when it is empty; an MDC radio is found under
 * the analog address type, and the same number as a radio and as a group gives two entries.
 * Further tests cover ToString formats, turning a RadioAlias into a user, and how a Zone takes
 * names from another zone and copies its channels.
 */
using System;
using System.Linq;
using mototrbo_lib.XCMP;
using TurboVUi;
using Xunit;

public class UserTests
{
    [Fact]
    public void UserHashAddsFindsAndRemovesEveryKindOfUser()
    {
        var hash = new UserHash<string>();
        User radio = User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, 1201, "Unit 12");
        User group = User.CreateGroupId(1201, "Fire");
        User analog = User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MDC, 0x1A, "");
        User named = User.CreateClientId(7, "dispatch");
        User unnamed = User.CreateClientId(8, "");
        hash[radio] = "radio";
        hash[group] = "group";
        hash[analog] = "analog";
        hash[named] = "named";
        hash[unnamed] = "unnamed";

        // Found by equal users built afresh; same id in another kind is another entry.
        Assert.Equal("radio", hash[User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, 1201, "")]);
        Assert.Equal("group", hash[User.CreateGroupId(1201, "")]);
        Assert.Equal("analog", hash[User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.XCMP_CALLCTRL_ADDR_TYPE_ANALOG, 0x1A, "")]);
        // Id 99 differs from the stored 7, but the names match, so the named client is found.
        Assert.Equal("named", hash[User.CreateClientId(99, "dispatch")]);
        Assert.Equal("unnamed", hash[User.CreateClientId(8, "")]);
        Assert.True(hash.ContainsKey(unnamed));
        // A missing user reads as null rather than throwing.
        Assert.Null(hash[User.CreateClientId(9, "")]);
        // Five entries, so radio 1201 and group 1201 did not collide.
        Assert.Equal(5, hash.GetValues().Length);

        // Enumerating rebuilds each user and finds its value.
        var pairs = hash.ToList();
        Assert.Equal(new[] { "analog", "group", "named", "radio", "unnamed" }, pairs.Select(p => p.Value).OrderBy(v => v).ToArray());
        Assert.True(pairs.Single(p => p.Value == "analog").Key.isMDC);
        Assert.True(pairs.Single(p => p.Value == "group").Key.isGroup);

        Assert.True(hash.Remove(unnamed));
        Assert.True(hash.Remove(analog));
        // Removing a user that is no longer there returns false.
        Assert.False(hash.Remove(analog));
        Assert.False(hash.ContainsKey(unnamed));
        // Two of the five were removed, leaving three.
        Assert.Equal(3, hash.GetAllUsers().Length);
        hash.Clear();
        Assert.Empty(hash.GetValues());
    }

    [Fact]
    public void UsersPrintAndCompareByKind()
    {
        User analog = User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MDC, 0x1A, "Truck");
        // An MDC user prints as "~", its id as four uppercase hex digits, then its name.
        Assert.Equal("~001A Truck", analog.ToString());
        // A radio with id 0 prints "Unknown" and ignores its name.
        Assert.Equal("Unknown", User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, 0, "x").ToString());
        // A base user prints its id with "<Base>" in place of its name.
        Assert.Equal("12 <Base>", User.CreateBaseId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, 12, "b").ToString());
        Assert.True(User.CreateAllCall().IsAllCall());
        // Same number, different kind: not equal.
        Assert.False(User.CreateGroupId(5, "").IsEqualTo(User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, 5, "")));
        var alias = new RadioAlias(false) { name = "Truck", mototrboId = 300, mdc = 0x1A };
        // The address type picks the alias field: MDC uses mdc, MOTOROLA uses mototrboId.
        Assert.True(alias.CreateUser(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MDC).IsEqualTo(analog));
        Assert.Equal(300UL, alias.CreateUser(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA).id);
    }

    [Fact]
    public void ZoneTakesAliasNamesByPositionAndCopiesDeeply()
    {
        var zone = new Zone(1, "Zone 1", true, new[] { new Channel(1, "CH1", true, CHANNEL_TYPE.UKNOWN), new Channel(2, "CH2", true, CHANNEL_TYPE.UKNOWN) });
        var copy = new Zone(zone);
        // The alias zone has one channel, so only the first channel is renamed; CH2 keeps its
        // name.
        zone.ApplyAliasAndVisibility(new Zone(9, "North", false, new[] { new Channel(7, "Dispatch", false, CHANNEL_TYPE.UKNOWN) }));
        Assert.Equal("North", zone.name);
        Assert.False(zone.visible);
        Assert.Equal(1, zone.id);
        Assert.Equal(new[] { "Dispatch", "CH2" }, zone.channels.Select(c => c.name).ToArray());
        Assert.Equal(1, zone.channels[0].id);
        // The copy was made before the alias was applied and still shows CH1, so it holds its own
        // channels.
        Assert.Equal("CH1", copy.channels[0].name);
        // Null channels give an empty list.
        Assert.Empty(new Zone(2, "", true, null).channels);
    }
}
