using System; using System.Net.Http;
class P { static void Main(){ var url = IpApi.CountryService.Start(); Console.WriteLine(url); Console.WriteLine(new HttpClient().GetStringAsync(url).Result); } }
