/*
 * Drives ZenveLinSDK against the Java-side BrilenorSDK and checks what reaches the game's
 * listeners for each kind of command and report. Each test uses its own toy ids and adds listeners
 * to the SDK's static events. Those listeners stay registered for later tests, but they only fill
 * lists of tests that have finished, so each assertion counts only its own test's entries. xUnit
 * runs the facts of one class one after another, so the tests do not race on that shared static
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using Brilenor.UnityKit.Android;
using com.brilenor.sdklibrary;
using Xunit;

namespace Brilenor.UnityKit.Tests
{
    public class CommandTests
    {
        [Fact]
        public void CommandAnswersSuccessErrorOrThatTheToyIsNotConnected()
        {
            Kit.Connect("command-1");
            // This toy is never connected, because its connect fails. Its per-toy proxies are
            // still attached, so the not-connected error of the third command reaches the
            // command-result listeners as CommandErrorData.
            ZenveLinSDK.ConnectToy("command-missing");
            List<(CommandResultType, object)> results = new List<(CommandResultType, object)>();
            ZenveLinSDK.AddCommandResultGotListener((type, data) => results.Add((type, data)));

            // VIBRATE goes as command 101 and ROTATE as 105, as the expected messages show. Only
            // values from 0 to 20 are accepted, so 20 succeeds and 21 fails.
            ZenveLinSDK.SendCommand("command-1", new BrilenorCommand { type = BrilenorCommandType.VIBRATE, value = 20 });
            ZenveLinSDK.SendCommand("command-1", new BrilenorCommand { type = BrilenorCommandType.VIBRATE, value = 21 });
            ZenveLinSDK.SendCommand("command-missing", new BrilenorCommand { type = BrilenorCommandType.VIBRATE, value = 5 });
            ZenveLinSDK.SendCommand("command-1", new BrilenorCommand { type = BrilenorCommandType.ROTATE, value = 5 });

            Assert.Equal(4, results.Count);
            Assert.Equal((CommandResultType.SUCCESS, "Command 101 sent to command-1"), results[0]);
            Assert.Equal((CommandResultType.ERROR, "Command 101 has a value out of 0 to 20"), results[1]);
            Assert.Equal(CommandResultType.ERROR, results[2].Item1);
            CommandErrorData error = Assert.IsType<CommandErrorData>(results[2].Item2);
            // The code arrives as a string, so the constant is compared through ToString.
            Assert.Equal(("command-missing", BrilenorSDK.TOY_NOT_CONNECTED.ToString(), "Toy command-missing is not connected"),
                (error.toyId, error.code, error.message));
            Assert.Equal((CommandResultType.SUCCESS, "Command 105 sent to command-1"), results[3]);
        }

        [Fact]
        public void SolaceCommandSendsThrustAndDepth()
        {
            Kit.Connect("solace-1", "solace");
            List<CommandResultType> results = new List<CommandResultType>();
            ZenveLinSDK.AddCommandResultGotListener((type, data) => results.Add(type));

            // Neither command sets type, so success depends on the two values alone: 20 and 0 are
            // in range, while 21 is not.
            ZenveLinSDK.SendCommand("solace-1", new BrilenorSolaceCommand { thrust = 20, depth = 0 });
            ZenveLinSDK.SendCommand("solace-1", new BrilenorSolaceCommand { thrust = 20, depth = 21 });

            Assert.Equal(new[] { CommandResultType.SUCCESS, CommandResultType.ERROR }, results);
        }

        [Fact]
        public void GetBatteryReportsTheBattery()
        {
            // GET_BATTERY reports the battery field as it is when the command arrives, so setting
            // it after Connect is enough.
            Kit.Connect("battery-1").battery = 42;
            List<(string, int)> batteries = new List<(string, int)>();
            ZenveLinSDK.AddBatteryChangedListener((toyId, battery) => batteries.Add((toyId, battery)));

            ZenveLinSDK.SendCommand("battery-1", new BrilenorCommand { type = BrilenorCommandType.GET_BATTERY });

            Assert.Equal(new[] { ("battery-1", 42) }, batteries);
        }

        [Fact]
        public void GetDeviceInfoReportsTheToysTypeAndVersions()
        {
            BrilenorToy toy = Kit.Connect("device-1", "solacepro");
            toy.macAddress = "AA:BB:CC:DD:EE:02";
            toy.version = 7;
            toy.toyVersion = "1.4";
            List<(string, DeviceTypeUpdateInfo)> infos = new List<(string, DeviceTypeUpdateInfo)>();
            ZenveLinSDK.AddDeviceInfoGotListener((toyId, info) => infos.Add((toyId, info)));

            // The whole toy is handed to the device-type proxy, which is why the fields set above
            // come back in DeviceTypeUpdateInfo.
            ZenveLinSDK.SendCommand("device-1", new BrilenorCommand { type = BrilenorCommandType.GET_DEVICEINFO });

            (string id, DeviceTypeUpdateInfo info) = Assert.Single(infos);
            Assert.Equal(("device-1", "solacepro", "AA:BB:CC:DD:EE:02", 7, "1.4"),
                (id, info.type, info.macAddress, info.version, info.toyVersion));
        }

        [Fact]
        public void Mission2ReadsBackWhatWasSet()
        {
            Kit.Connect("mission2-1");
            List<object> reports = new List<object>();
            ZenveLinSDK.AddMission2ModeGotListener(mode => reports.Add(mode));
            ZenveLinSDK.AddMission2LevelValuesGotListener((v1, v2, v3) => reports.Add((v1, v2, v3)));
            ZenveLinSDK.AddMission2CurrentLevelGotListener(level => reports.Add(level));

            // Mode 5 is stored and read back as Mode_Feedback_Deep. The Mission 2 command with
            // level 2 and strength 15 writes touchValues[2 - 1], giving (0, 15, 0), and level 3 is
            // stored and read back. The SET commands report nothing to these listeners.
            ZenveLinSDK.SendCommand("mission2-1", new BrilenorCommand { type = BrilenorCommandType.SET_TOUCHMODE, value = 5 });
            ZenveLinSDK.SendCommand("mission2-1", new BrilenorCommand { type = BrilenorCommandType.GET_TOUCHMODE });
            ZenveLinSDK.SendCommand("mission2-1", new BrilenorMission2Command { level = 2, strength = 15 });
            ZenveLinSDK.SendCommand("mission2-1", new BrilenorCommand { type = BrilenorCommandType.GET_TOUCH_VALUE });
            ZenveLinSDK.SendCommand("mission2-1", new BrilenorCommand { type = BrilenorCommandType.SET_TOUCH_LEVEL, value = 3 });
            ZenveLinSDK.SendCommand("mission2-1", new BrilenorCommand { type = BrilenorCommandType.GET_TOUCH_LEVEL });

            Assert.Equal(new object[] { TouchModeOfMission2.Mode_Feedback_Deep, (0, 15, 0), 3 }, reports);
        }

        [Fact]
        public void Mission2FeedbackGivesARecordPerMapWithOnlyKnownKeys()
        {
            BrilenorToy toy = Kit.Connect("mission2-2");
            toy.feedback.add(Kit.Map(("direction", 1), ("speed", 2), ("position", 3)));
            // This map has a null direction, an unknown heat key and no position, and the next map
            // is empty. Each still gives a record: a null or missing value becomes 0 and an
            // unknown key is ignored, as the expected (0, 5, 0) and (0, 0, 0) show.
            toy.feedback.add(Kit.Map(("direction", null), ("speed", 5), ("heat", 9)));
            toy.feedback.add(Kit.Map());
            List<List<FeedBackDataForMission2>> feedbacks = new List<List<FeedBackDataForMission2>>();
            ZenveLinSDK.AddMission2DataGotListener(feedbacks.Add);

            ZenveLinSDK.SendCommand("mission2-2", new BrilenorCommand { type = BrilenorCommandType.START_FEEDBACK });

            Assert.Equal(new[] { (1, 2, 3), (0, 5, 0), (0, 0, 0) },
                Assert.Single(feedbacks).Select(d => (d.direction, d.speed, d.position)));
        }

        [Fact]
        public void SolaceProReportsItsStrokeAndFeedback()
        {
            BrilenorToy toy = Kit.Connect("solacepro-1", "solacepro");
            toy.feedback.add(Kit.Map(("direction", 1), ("speed", 8), ("position", 40)));
            List<(int, int)> positions = new List<(int, int)>();
            List<List<FeedBackDataForSolacePro>> feedbacks = new List<List<FeedBackDataForSolacePro>>();
            ZenveLinSDK.AddSolaceProPositionGotListener((low, high) => positions.Add((low, high)));
            ZenveLinSDK.AddSolaceProDataGotListener(feedbacks.Add);

            // The five-argument overload only stores the stroke and reports nothing. GET_POSITION
            // then reports (20, 80), and START_FEEDBACK goes to the Solace Pro proxy because the
            // toy's type is solacepro.
            ZenveLinSDK.SendCommand("solacepro-1", new BrilenorSolaceProCommand { level = 10, strokeLow = 20, strokeHigh = 80 });
            ZenveLinSDK.SendCommand("solacepro-1", new BrilenorCommand { type = BrilenorCommandType.GET_POSITION });
            ZenveLinSDK.SendCommand("solacepro-1", new BrilenorCommand { type = BrilenorCommandType.START_FEEDBACK });

            Assert.Equal(new[] { (20, 80) }, positions);
            Assert.Equal(new[] { (1, 8, 40) }, Assert.Single(feedbacks).Select(d => (d.direction, d.speed, d.position)));
        }

        [Fact]
        public void MultipleCommandsAreEachSentOrReportTheError()
        {
            Kit.Connect("multiple-1").battery = 30;
            List<object> reports = new List<object>();
            ZenveLinSDK.AddCommandResultGotListener((type, data) => reports.Add(type));
            ZenveLinSDK.AddBatteryChangedListener((toyId, battery) => reports.Add(battery));
            ZenveLinSDK.AddSendMultipleCommandsListener((code, message) => reports.Add((code, message)));
            List<BrilenorCommand> commands = new List<BrilenorCommand>
            {
                new BrilenorCommand { type = BrilenorCommandType.ROTATE, value = 25 },
                new BrilenorCommand { type = BrilenorCommandType.GET_BATTERY }
            };

            // ROTATE 25 is outside 0 to 20 and gives ERROR, and GET_BATTERY then reports 30. The
            // missing toy fails the connected check before any command runs, so only the
            // multiple-commands listener hears of it, with the code as a string.
            ZenveLinSDK.SendMultipleCommands("multiple-1", commands);
            ZenveLinSDK.SendMultipleCommands("multiple-missing", commands);

            Assert.Equal(new object[]
            {
                CommandResultType.ERROR, 30,
                (BrilenorSDK.TOY_NOT_CONNECTED.ToString(), "Toy multiple-missing is not connected")
            }, reports);
        }

        [Fact]
        public void LightAidLightAndMoveReportsReachTheirActions()
        {
            Kit.Connect("report-1");
            List<object> reports = new List<object>();
            ZenveLinSDK.AddLightStatusListener("report-1", (toyId, status) => reports.Add(("light", toyId, status)));
            ZenveLinSDK.AddAidLightStatusListener("report-1", (toyId, status) => reports.Add(("aid", toyId, status)));
            ZenveLinSDK.AddMoveListener("report-1", level => reports.Add(("move", level)));
            // getInstance returns the instance already made, whatever the context, so null does no
            // harm here. report then calls the matching proxies directly, as a toy would.
            BrilenorSDK sdk = BrilenorSDK.getInstance(null);

            sdk.report("report-1", "OnCallBackLightStatusListener", "lightStatus", "report-1", 1);
            sdk.report("report-1", "OnCallBackAidLightStatusListener", "aidLightStatus", "report-1", 0);
            // The move report carries its level as a string, so the expected entry is ("move",
            // "2").
            sdk.report("report-1", "OnCallBackMoveListener", "moveWaggle", "2");

            Assert.Equal(new object[] { ("light", "report-1", 1), ("aid", "report-1", 0), ("move", "2") }, reports);
        }
    }
}
