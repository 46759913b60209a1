/*
 * Serves the site's home, privacy and error pages as MVC views, with a logger supplied through the
 * constructor.
 */
using System;
using System.Diagnostics;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using ObraTo.Models;

namespace ObraTo.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Set once by dependency injection; no action shown here writes to it.
        /// </summary>
        private readonly ILogger<HomeController> _logger;

        public HomeController(ILogger<HomeController> logger)
        {
            _logger = logger;
        }

        public IActionResult Index()
        {
            return View();
        }

        public IActionResult Privacy()
        {
            return View();
        }

       /// <summary>
       /// Caching is turned off so each error response is built fresh. The view gets the current
       /// Activity id when one exists, otherwise the request's TraceIdentifier.
       /// </summary>
       [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
        public IActionResult Error()
        {
            return View(new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        }
    }
}
