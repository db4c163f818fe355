/// <summary>
/// Holds the word list as one static string of lowercase words in ascending alphabetical order,
/// without repeats, separated by single spaces. The string has no leading or trailing space and no
/// double spaces, so splitting it on spaces gives one entry per word and no empty ones. Because
/// every character is a lowercase letter, ordinal string comparison agrees with this order, so a
/// word's place can be found by halving a range of indexes.
/// </summary>
public class Data
{
    public static string dataString =
        "able about above acid across act action actor add adult after again age aged ago agree aid aim " +
        "air alarm all alone also and angle animal answer ant any ape apple apron apt arc are area arm " +
        "army art artist ash ask ate autumn away baby back bad bag bake ball ban banana band bank bar " +
        "barn base basket bat bath bay beach bean bear beat bed bee beg bell belt bench berry bet better " +
        "bid big bin bird bit bite black blank blue boat body bold bone book boot born both bottle bowl " +
        "box boy bread brick bridge bright bring brown brush bud bug build burn bus busy but butter buy " +
        "cab cabin cake calm came camera camp can candle candy cap car card care carpet cart case cash " +
        "castle cat catch cats cave chain chair chalk chat cheap check cheese cherry chess chest child " +
        "chin circle city clay clean clock closet cloud club coal coast coat code coffee cold come cook " +
        "cookie cool copy corn cost cotton couch count cover cow crane cream crew crop crown cry cub cup " +
        "cut dad dance dark data date dawn day dead deal dear deep delta den desert desk dew did die dig " +
        "dim dinner dish dive doctor dog door dot down dragon draw dream dress drink driver drop drum dry " +
        "duck due dug dust each eagle ear early earn earth east easy eat edge egg eight else end enjoy " +
        "enter equal era eve even event ever extra eye face fact fair fall fan fancy far farm fast fat " +
        "fear feast fee feel few field fig fin finger fire first fish fit five fix flag flame flat float " +
        "floor flour flow flower fly fog food foot for forest fork form four fox free fresh friend frog " +
        "from fruit fuel full fun fur game gap garden gas gate gel get giant gift ginger girl give glad " +
        "glass globe goal god gold golden golf good got grape grass green grow guitar gum gun gut guy " +
        "hair half hall hammer hand happy hard hat head hear heart heat help hen her hero hid high hill " +
        "him hip his hit hold hole home hop hope horn horse hot hotel hour house how hub hue hug human " +
        "ice idea ill ink inn ion iron island item its jacket jam jar jaw jet job jog joy juice jump " +
        "jungle just keep kettle key kid kind king kit kite kitten knee knife know known lab lad ladder " +
        "lag lake lamp land lap last late laugh law lay lead leader leaf left leg lemon lend let letter " +
        "lid lie life lift light like line lion lip list lit little live log long look lot love low luck " +
        "lucky lunch mad magic mail main make man map maple march mark market mat may meal meat men met " +
        "metal milk mind mine mirror mix mob money monkey month moon mop more most mother mouse mouth " +
        "move much mud mug music name nap near neck need nest net new news nice night nine nod noise nor " +
        "north not note now number nut oak ocean odd off oil old olive one open orange orb order our out " +
        "oven owl own pack pad page paid pain paint palace pan paper parent park part party past pat path " +
        "paw pay peace pearl pen pencil people pepper pet phone piano pick pie pig pillow pilot pin pink " +
        "pit plan plane planet plant plate play pocket poem point pool poor pot potato pound power price " +
        "pull push put puzzle queen quick quiet rabbit race radio rag rain raise ram ran rat raw ray " +
        "reach read ready real red rest rib rice rich rid ride rim ring rip rise river road rob robot " +
        "rock rocket rod roof room rope rose rot round row royal rub rug rule run sad safe salad salt " +
        "same sand sat save saw say scale scarf school sea seat see seed set sew she sheep shelf ship " +
        "shirt shoe shop shore show shy silver sin sing singer sip sister sit six size ski skin skirt sky " +
        "sleep slow sly smile snake snow soap sob sock soft soil son song soon sort soup sow space spoon " +
        "sport spring spy stair stamp star stay step stone stop storm story stream street such sugar sum " +
        "summer sun sunny sunset sure swim tab table tag tail take talk tall tan tap tar tax tea teach " +
        "team tell ten tennis tent test text ticket tie tiger time tin tip toast today toe tomato ton " +
        "tooth top towel tower toy train travel tree trip truck true try tub turn turtle two uncle under " +
        "urn use valley value van vase velvet vet via view voice vow wag wait walk wall war warm was wash " +
        "water wave wax way wear web wed week well west wet whale wheat wheel white who why wide wig wild " +
        "win wind window wing winter wise wit wizard wolf won wood word work world yard year yellow yes " +
        "yet you young zebra zero zip zoo";
}
