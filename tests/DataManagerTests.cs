using System;
using Xunit;

namespace RVServer.Tests
{
    public class DataManagerTests
    {
        [Fact]
        public void PakovanoVremeSePretvaraUObaSmera()
        {
            Assert.Equal(new DateTime(2000, 1, 2), DataManager.ConvertDateTimeFromRtLog(86400));
            var vreme = new DateTime(2026, 2, 28, 23, 59, 58);
            Assert.Equal(vreme, DataManager.ConvertDateTimeFromRtLog(DataManager.ConvertDateTimeToRtLog(vreme)));
        }

        [Fact]
        public void KorekcijaVremenaPoravnavaUlazIIzlazUProzoru()
        {
            Baza.Pripremi();
            // Monday 2025-03-10; schedule 07:00-15:00, tolerance 5, offsets 30 (entry) and 60 (exit).
            Assert.Equal(new DateTime(2025, 3, 10, 7, 0, 0), DataManager.KorekcijaVremena(new DateTime(2025, 3, 10, 6, 30, 0), 0, 901));
            Assert.Equal(new DateTime(2025, 3, 10, 7, 0, 0), DataManager.KorekcijaVremena(new DateTime(2025, 3, 10, 7, 5, 0), 0, 901));
            Assert.Equal(new DateTime(2025, 3, 10, 7, 6, 0), DataManager.KorekcijaVremena(new DateTime(2025, 3, 10, 7, 6, 0), 0, 901));
            Assert.Equal(new DateTime(2025, 3, 10, 15, 0, 0), DataManager.KorekcijaVremena(new DateTime(2025, 3, 10, 14, 55, 0), 1, 901));
            Assert.Equal(new DateTime(2025, 3, 10, 15, 0, 0), DataManager.KorekcijaVremena(new DateTime(2025, 3, 10, 16, 0, 0), 1, 901));
            Assert.Equal(new DateTime(2025, 3, 10, 16, 1, 0), DataManager.KorekcijaVremena(new DateTime(2025, 3, 10, 16, 1, 0), 1, 901));
            // Saturday uses its own start; Sunday has none (00:00:00), so nothing changes.
            Assert.Equal(new DateTime(2025, 3, 15, 8, 0, 0), DataManager.KorekcijaVremena(new DateTime(2025, 3, 15, 7, 45, 0), 0, 901));
            Assert.Equal(new DateTime(2025, 3, 15, 12, 0, 0), DataManager.KorekcijaVremena(new DateTime(2025, 3, 15, 12, 40, 0), 1, 901));
            Assert.Equal(new DateTime(2025, 3, 16, 6, 45, 0), DataManager.KorekcijaVremena(new DateTime(2025, 3, 16, 6, 45, 0), 0, 901));
        }
    }
}
