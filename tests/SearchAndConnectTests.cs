using System.Collections.Generic;
using Brilenor.UnityKit.Android;
using com.brilenor.sdklibrary;
using Xunit;

namespace Brilenor.UnityKit.Tests
{
    public class SearchAndConnectTests
    {
        [Fact]
        public void SearchReportsEachToyInRangeThenFinish()
        {
            Kit.Start();
            BrilenorSDK.toys.Add(new BrilenorToy
            {
                toyId = "search-1", version = 3, type = "mission2", deviceName = "Mission 2", battery = 80,
                status = 1, rssi = -60, uuid = "uuid-1", macAddress = "AA:BB:CC:DD:EE:01"
            });
            BrilenorSDK.toys.Add(new BrilenorToy { toyId = "search-2", status = 0 });
            List<ZenveLinToy> found = new List<ZenveLinToy>();
            List<string> reports = new List<string>();
            ZenveLinSDK.AddGetNewToysListener(toy =>
            {
                // Toys added by earlier tests stay in the static list, so only the ids this test
                // seeded are recorded.
                if (toy.toyId.StartsWith("search-"))
                {
                    found.Add(toy);
                    reports.Add(toy.toyId);
                }
            });
            // The error is null on success, so the joined text for a finished search is "FINISH "
            // with a trailing space.
            ZenveLinSDK.AddSearchToysResultListener((result, error) => reports.Add(result + " " + error));

            ZenveLinSDK.SearchToys();

            // Each seeded toy is reported as new, in the order added, and only after both comes
            // the single finish result.
            Assert.Equal(new[] { "search-1", "search-2", "FINISH " }, reports);
            ZenveLinToy toy1 = found[0];
            // Status 1 on the library toy reads as connected, while status 0 reads as not
            // connected.
            Assert.Equal(("search-1", 3, "mission2", "Mission 2", 80, true, -60, "uuid-1", "AA:BB:CC:DD:EE:01"),
                (toy1.toyId, toy1.version, toy1.type, toy1.deviceName, toy1.battery, toy1.connected, toy1.rssi, toy1.uuid, toy1.macAddress));
            Assert.False(found[1].connected);
        }

        [Fact]
        public void SearchWithBluetoothOffReportsTheError()
        {
            Kit.Start();
            List<(SearchToysResultType, SearchingErrorData)> results = new List<(SearchToysResultType, SearchingErrorData)>();
            ZenveLinSDK.AddSearchToysResultListener((result, error) => results.Add((result, error)));

            BrilenorSDK.bluetoothEnabled = false;
            try
            {
                ZenveLinSDK.SearchToys();
            }
            finally
            {
                // Restored in finally so a throwing search does not leave Bluetooth off for the
                // tests that follow.
                BrilenorSDK.bluetoothEnabled = true;
            }

            (SearchToysResultType type, SearchingErrorData error) = Assert.Single(results);
            Assert.Equal(SearchToysResultType.ERROR, type);
            // The error code arrives as the library's constant turned into a string.
            Assert.Equal((BrilenorSDK.BLUETOOTH_OFF.ToString(), "Bluetooth is off"), (error.code, error.msg));
        }

        [Fact]
        public void ConnectReportsEachStatusOrTheFailure()
        {
            Kit.Start();
            BrilenorSDK.toys.Add(new BrilenorToy { toyId = "connect-1" });
            List<(string, ToyStatus)> statuses = new List<(string, ToyStatus)>();
            ZenveLinSDK.AddToysStatusChangedListener((toyId, status) => statuses.Add((toyId, status)));

            ZenveLinSDK.ConnectToy("connect-1");
            ZenveLinSDK.ConnectToy("connect-missing");

            // A known id reports connecting, connected, then discovered, while an unknown id
            // reports only the failure.
            Assert.Equal(new[]
            {
                ("connect-1", ToyStatus.CONNECTING), ("connect-1", ToyStatus.CONNECTED),
                ("connect-1", ToyStatus.DISCOVERED), ("connect-missing", ToyStatus.CONNECTFAILED)
            }, statuses);
        }
    }
}
