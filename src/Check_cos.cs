namespace FormatChecker
{
    public class Check_cos
    {
        public static int Check_cos_Exec(ref PROCINFO objProcInfo)
        {
            return 0;
        }
    }
}
