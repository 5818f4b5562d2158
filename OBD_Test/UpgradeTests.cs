namespace OBD_Test
{
    // The firmware upgrade of each Type, run by mainForm's worker as "OBD_Test." + Type + "Test".
    // LoadAPP computes the CRC by Type; the check routine takes 2 bytes of it, 4 for Geely's CRC32.

    public class FlairTest
    {
        public void Test()
        {
            TestConfig cfg = TestConfig.GetInstance();
            cfg.result = cfg.bt.Upgrade(2);
        }
    }

    public class GeelyTest
    {
        public void Test()
        {
            TestConfig cfg = TestConfig.GetInstance();
            cfg.result = cfg.bt.Upgrade(4);
        }
    }

    public class Chery_WHTest
    {
        public void Test()
        {
            TestConfig cfg = TestConfig.GetInstance();
            cfg.result = cfg.bt.Upgrade(2);
        }
    }

    public class CowinTest
    {
        public void Test()
        {
            TestConfig cfg = TestConfig.GetInstance();
            cfg.result = cfg.bt.Upgrade(2);
        }
    }
}
