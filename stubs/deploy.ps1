# Stand-in for the deployment script of the product being deployed: deploys to the stand-in
# farm named by SPFARM by appending the URL to deployed.txt in the working folder.
param([string]$webAppUrl)

$farm = [xml](Get-Content -Raw $env:SPFARM)
$known = @($farm.Farm.WebApplication) + @($farm.Farm.Site) | Where-Object { $_ -and $_.Url.TrimEnd('/') -eq $webAppUrl.TrimEnd('/') }
if (-not $known) {
    [Console]::Error.WriteLine("No web application or site collection $webAppUrl in the farm.")
    exit 1
}
Add-Content -Path deployed.txt -Value $webAppUrl
