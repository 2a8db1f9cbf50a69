/*
 * Checks the app's own rules in-process, with no server or phone host: input validation, how
 * virtual garage windows are packed and converted to timestamps, the plural-form syntax,
 * notification wording, picker labels against their numbers, and crash reporting. Each test builds
 * the classes it needs directly. The crash logging test redirects Console.Error and restores both
 * that stream and the static reporting flag in a finally block, so later tests see reporting off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Patriot.Constants;
using Patriot.Converters;
using Patriot.Helpers;
using Patriot.Models.Misc;
using Patriot.Models.UI;
using Patriot.Models.Unit;
using Patriot.Resources;
using Patriot.ViewModels;
using Xunit;

namespace Patriot.Tests
{
    /// <summary>
    /// The rules the jobs rest on, run in-process against the app's own classes.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Each rejected case differs from an accepted one by a single flaw, so each assertion
        /// tests one rule.
        /// </summary>
        [Fact]
        public void ValidationHelper_AcceptsWellFormedInputAndRejectsEachBrokenForm()
        {
            Assert.True(ValidationHelper.ValidateEmail("name@example.com"));
            // The domain has no part after a dot, so the address is refused.
            Assert.False(ValidationHelper.ValidateEmail("name@example"));
            // A trailing space is enough for rejection, so input is not trimmed before the check.
            Assert.False(ValidationHelper.ValidateEmail("name@example.com "));
            // Null gives false rather than an exception.
            Assert.False(ValidationHelper.ValidateEmail(null));

            // A leading plus and spaces between the digit groups are allowed.
            Assert.True(ValidationHelper.ValidatePhone("+420 123 456 789"));
            Assert.False(ValidationHelper.ValidatePhone("12"));
            // A dash is refused even though the number has enough digits.
            Assert.False(ValidationHelper.ValidatePhone("123-456"));

            // The add-unit page inserts the dash itself: four characters, dash, four characters.
            Assert.True(ValidationHelper.ValidateUuid("ab12-CD34"));
            // The same characters without the dash are refused, so the dash is required and not
            // added by the check.
            Assert.False(ValidationHelper.ValidateUuid("ab12CD34"));
            // Three characters after the dash are one too few.
            Assert.False(ValidationHelper.ValidateUuid("ab12-CD3"));
        }

        /// <summary>
        /// Checks that enabled windows fill the request's slots from 0 with no gaps, and that the
        /// count label follows the switches.
        /// </summary>
        [Fact]
        public void GarageSettings_PacksTheEnabledWindowsIntoTheFirstSlotsOfTheRequest()
        {
            var settings = new GarageSettings(new List<VirtualGarageItem>
            {
                new VirtualGarageItem { TimeStart = 60, TimeStop = 120 },
                new VirtualGarageItem { TimeStart = 1500, TimeStop = 1600 }
            });
            // Both windows from the list start enabled, so the label counts 2.
            Assert.Equal("2 " + Strings.LabelActive, settings.GarageCountString);

            // The user turns the first window off and a fourth one on: the gap must not reach the server.
            settings.GarageItem0.Enabled = false;
            settings.GarageItem3.Enabled = true;
            settings.GarageItem3.DayStart = Strings.DayShortFriday;
            settings.GarageItem3.TimeStart = new TimeSpan(18, 0, 0);
            settings.GarageItem3.DayEnd = Strings.DayShortSaturday;
            settings.GarageItem3.TimeEnd = new TimeSpan(9, 0, 0);
            // After the changes, items 1 and 3 are enabled, and they go out in slots 0 and 1.
            var request = settings.GetRequest("token", 1002);

            // Item 1 is the first enabled item, so its start fills slot 0.
            Assert.Equal(settings.GarageItem1.GetStartTimestamp(), request.TimeStart0);
            // Item 3 is the second enabled item, so its end lands in slot 1 and not slot 3.
            Assert.Equal(settings.GarageItem3.GetEndTimeStamp(), request.TimeStop1);
            var form = request.ToDictionary();
            Assert.Equal("1002", form["unit_id"]);
            // Only filled slots reach the form: slot 1 is present and slot 2 is not.
            Assert.True(form.ContainsKey("time_stop1"));
            Assert.False(form.ContainsKey("time_start2"));

            settings.GarageItem1.Enabled = false;
            settings.GarageItem3.Enabled = false;
            // With no window enabled, the label drops the count and shows the inactive text
            // instead.
            Assert.Equal(Strings.LabelInactive, settings.GarageCountString);
        }

        /// <summary>
        /// Encodes a window to timestamps and decodes it back, using the earliest start and the
        /// latest end of the week.
        /// </summary>
        [Fact]
        public void GarageItem_WhatItSendsReadsBackAsTheSameDaysAndTimes()
        {
            // Both ends of the week: while daylight saving time is on, Monday 00:30 goes out below zero.
            var item = new GarageItem
            {
                Enabled = true,
                DayStart = Strings.DayShortMonday,
                TimeStart = new TimeSpan(0, 30, 0),
                DayEnd = Strings.DayShortSunday,
                TimeEnd = new TimeSpan(23, 45, 0)
            };

            // This constructor takes a start and an end timestamp, the same shape the server
            // returns.
            var read = new GarageItem(item.GetStartTimestamp(), item.GetEndTimeStamp());

            Assert.Equal(Strings.DayShortMonday, read.DayStart);
            Assert.Equal(new TimeSpan(0, 30, 0), read.TimeStart);
            Assert.Equal(Strings.DayShortSunday, read.DayEnd);
            Assert.Equal(new TimeSpan(23, 45, 0), read.TimeEnd);
            // A new item with nothing set encodes its start as 0.
            Assert.Equal(0, new GarageItem().GetStartTimestamp());
        }

        /// <summary>
        /// The rule forms are [=n], [a-b], [&gt;n], [&lt;n] and [*]; they are tried from left to
        /// right.
        /// </summary>
        [Fact]
        public void PluralizeHelper_PicksTheFirstFormWhoseRuleMatches()
        {
            const string forms = "[=0]zero|[2-4]few|[>9]many|[<0]minus|[*]other";

            // 0 matches [=0] before any other rule is tried.
            Assert.Equal("zero", PluralizeHelper.Format(0, forms));
            Assert.Equal("few", PluralizeHelper.Format(4, forms));
            // 10 is outside 2 to 4 but above 9, so the third form applies.
            Assert.Equal("many", PluralizeHelper.Format(10, forms));
            Assert.Equal("minus", PluralizeHelper.Format(-1, forms));
            // 5 is outside 2 to 4, not above 9 and not below 0, so the [*] catch-all applies.
            Assert.Equal("other", PluralizeHelper.Format(5, forms));
            // When no rule matches, the whole forms string comes back unchanged, rule included.
            Assert.Equal("[=1]one", PluralizeHelper.Format(2, "[=1]one"));
            // The documented example's bare rule "[1]" means "[=1]".
            Assert.Equal("value1", PluralizeHelper.Format(1, "[1]value1|[=0]value2|[2-4]value3|[>4]value4"));
        }

        /// <summary>
        /// Each key plus value should yield the English sentence for that notification.
        /// </summary>
        [Fact]
        public void NotificationConverter_WordsEachKindOfNotification()
        {
            var converter = new NotificationConverter();
            // The converter reads Text as the notification key and Value as its number.
            string Text(string key, long value) => (string)converter.Convert(new NotificationViewData { Text = key, Value = value }, typeof(string), null, null);

            Assert.Equal("The alarm is switched off.", Text(NotificationTexts.AlarmOff, 0));
            // A count of 0 has its own sentence instead of "0 new notifications".
            Assert.Equal("No new notifications", Text(NotificationTexts.Counter, 0));
            Assert.Equal("3 new notifications", Text(NotificationTexts.Counter, 3));
            Assert.Equal("Your license expires in 1 day", Text(NotificationTexts.LicenseExpiration, 1));
            Assert.Equal("Your license has expired.", Text(NotificationTexts.LicenseExpired, 0));
            Assert.Equal("Maintenance mode is on.", Text(NotificationTexts.ServiceMode, 0));
            Assert.Equal("Technical inspection overdue", Text(NotificationTexts.StkExpired, 0));
            // A value of 0 means due today, with different wording from the count of days below.
            Assert.Equal("Technical inspection is due today.", Text(NotificationTexts.StkExpiration, 0));
            Assert.Equal("Technical inspection due in 5 days", Text(NotificationTexts.StkExpiration, 5));
            // An unknown key gives an empty string rather than throwing, and so does a null value.
            Assert.Equal("", Text("ntf_unknown", 1));
            Assert.Equal("", converter.Convert(null, typeof(string), null, null));
        }

        /// <summary>
        /// Label to number and back must give the same label for every entry in the pickers.
        /// </summary>
        [Fact]
        public void StringHelper_EveryPickerLabelRoundTripsThroughItsNumber()
        {
            // The view model's constructor builds the speed limit pickers; the zone page's repeat
            // picker holds the same labels.
            var pickers = new AdvancedFunctionsViewModel(null, null, null, null, null);
            foreach (var label in pickers.SpeedLimitItemSource.Value)
            {
                Assert.Equal(label, StringHelper.GetSpeedString(StringHelper.GetSpeedInt(label)));
            }
            foreach (var label in pickers.SpeedLimitRepeatItemSource.Value)
            {
                Assert.Equal(label, StringHelper.GetRepeatString(StringHelper.GetRepeatInt(label)));
                // The zone's RepeatString setter and getter must round-trip the same labels.
                var zone = new ZoneSettings { RepeatString = label };
                Assert.Equal(label, zone.RepeatString);
            }

            // Text that is not a picker label gives null, not a default number.
            Assert.Null(StringHelper.GetSpeedInt("fast"));
            Assert.Equal("130 km/h, 10x", StringHelper.GetCombinedString(130, 10));
            // A repeat count of 0 gives the Off label whatever the speed.
            Assert.Equal(Strings.Off, StringHelper.GetCombinedString(130, 0));
        }

        /// <summary>
        /// Checks that nothing is printed while reporting is off, and that passwords are masked in
        /// both LogCrash and LogError.
        /// </summary>
        [Fact]
        public void LogCrash_ReportsOnlyOnceEnabledAndNeverCarriesThePassword()
        {
            var error = Console.Error;
            var report = new StringWriter();
            Console.SetError(report);
            try
            {
                // Reporting is still off, so this exception must print nothing.
                App.LogCrash(new Exception("dropped"));
                Assert.Equal("", report.ToString());

                App.IsCrashlyticsEnabled = true;
                // The url and the parameters are printed with the exception, and the password
                // value is masked.
                App.LogCrash(new Exception("boom"), "login", new Dictionary<string, string> { ["email"] = "a@b.cz", ["password"] = "Secret123" });
                App.LogError("refused", "account", new Dictionary<string, string> { ["password"] = "Secret456" });
            }
            finally
            {
                // The flag is static, so it is switched back off here for the tests that follow.
                App.IsCrashlyticsEnabled = false;
                Console.SetError(error);
            }

            var text = report.ToString();
            Assert.Contains("boom", text);
            Assert.Contains("url: login", text);
            Assert.Contains("errorMessage: refused", text);
            Assert.Contains("password: ***", text);
            // Neither password value appears anywhere in the output.
            Assert.DoesNotContain("Secret", text);
        }
    }
}
